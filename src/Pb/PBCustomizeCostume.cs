/*
 * Builds, encodes and decodes a message that carries a character ID and four costume IDs (head,
 * face, upper, lower), identified by command number 90000. The clothes-set constructor fills the
 * IDs from a character definition looked up in the resource manager's database, and writes 0 where
 * a slot matches that character's preset. Serializer calls the static Serialize, which writes the
 * five fields as protobuf varints with single-byte keys. Deserializer and the static Deserialize
 * overloads read them back and skip unknown fields. The length-delimited and fixed-length readers
 * stop exactly at a byte limit computed from the stream position.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using SilentOrbit.ProtocolBuffers;
using System.Linq;

namespace Pb
{
	[System.Serializable]
	public class PBCustomizeCostume : PBBase
	{
		/// <summary>
		/// Leaves every ID at 0; the Deserialize overloads create instances this way and then fill
		/// the fields from the stream.
		/// </summary>
		public PBCustomizeCostume()
		{
		}

        /// <summary>
        /// プリセットコスチュームと同じ衣装IDは0として設定します。<br/>
        /// キャラクター定義は<see cref="CResourceManager"/>から参照します。
        /// </summary>
        public PBCustomizeCostume(int i_CharaID, CClothesSet i_ClothesSet)
        {
            // The raw ID is cast to ECharacter and mapped to a database ID only for the definition
            // lookup, so CharacterId keeps the caller's value, not the mapped one.
            this.CharacterId = i_CharaID;
            int id = CMonoSingleton<CResourceManager>.Instance.DB.CharacterTypeToId((ECharacter)i_CharaID);
            ICharacterDef defChara = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(id);
            // Head and face follow the same rule: an invalid slot, or one equal to the character's
            // preset, gives 0, and anything else gives the accessory's own ID.
            int _HeadCostumeId = 0;
            if (i_ClothesSet.DefAccessoryHead.IsValid())
            {
                if (i_ClothesSet.DefAccessoryHead.Id == defChara.PresetClothesIdAccessoryHead)
                {
                    _HeadCostumeId = 0;
                }
                else
                {
                    _HeadCostumeId = i_ClothesSet.DefAccessoryHead.Id;
                }
            }
            int _FaceCostumeId = 0;
            if (i_ClothesSet.DefAccessoryFace.IsValid())
            {
                if (i_ClothesSet.DefAccessoryFace.Id == defChara.PresetClothesIdAccessoryFace)
                {
                    _FaceCostumeId = 0;
                }
                else
                {
                    _FaceCostumeId = i_ClothesSet.DefAccessoryFace.Id;
                }
            }
            // Assigning only nonzero values leaves the property at its current value, which is 0
            // on a new instance, so the result is the same as assigning directly.
            if (_HeadCostumeId != 0)
                HeadCostumeId = _HeadCostumeId;
            if (_FaceCostumeId != 0)
                FaceCostumeId = _FaceCostumeId;

            // Bottoms that are invalid leave LowerCostumeId at 0; preset bottoms also give 0.
            if (i_ClothesSet.DefBottoms.IsValid())
            {
                LowerCostumeId = defChara.PresetClothesIdBottoms == i_ClothesSet.DefBottoms.Id ? 0 : i_ClothesSet.DefBottoms.Id;
            }
            // Tops are handled last because full-body and top-and-bottom garments overwrite slots
            // that were already set above.
            if (i_ClothesSet.DefTops.IsValid())
            {
                UpperCostumeId = defChara.PresetClothesIdTops == i_ClothesSet.DefTops.Id ? 0 : i_ClothesSet.DefTops.Id;
                // Example: a top with ID 500 (not the preset) and the All position sets Upper,
                // Head and Lower to 500. If that top is the preset, all three become 0. Face keeps
                // the value set earlier.
                if (CEnumExtension.HasFlag(i_ClothesSet.DefTops.ClothesPosition, EClothesPosition.All))
                {
                    int newId = UpperCostumeId;
                    HeadCostumeId = newId;
                    LowerCostumeId = newId;
                }
                else if (CEnumExtension.HasFlag(i_ClothesSet.DefTops.ClothesPosition, EClothesPosition.TopsAndBottoms))
                {
                    // A top-and-bottom garment copies the upper ID into the lower slot and
                    // replaces any bottoms set above; head is left unchanged.
                    LowerCostumeId = UpperCostumeId;
                }
            }


        }

        #region Enums
        public enum CommandNo : int
        {
            /// <summary>
            /// Returned by CmdNo as the identifier of this message.
            /// </summary>
            COMMAND_NO = 90000,
        }

        #endregion

        #region Properties



		
		/// <summary>
		/// コマンド番号
		/// </summary>
		public override uint CmdNo
		{
			get { return (uint)CommandNo.COMMAND_NO; }
		}
		
		/// <summary>
		/// Every ID defaults to 0, which is also the value the constructor uses for "same as
		/// preset", so an unset slot and a preset slot encode the same way.
		/// </summary>
		public int CharacterId { get; set; }

		public int HeadCostumeId { get; set; }

		public int FaceCostumeId { get; set; }

		public int UpperCostumeId { get; set; }

		public int LowerCostumeId { get; set; }

        #endregion


# region Func


		/// <summary>
		/// Close runs before ToArray; MemoryStream.ToArray still returns the written bytes after
		/// the stream is closed.
		/// </summary>
		public override byte[] Serializer()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                PBCustomizeCostume.Serialize(ms, this);
				ms.Close();

                return ms.ToArray();
            }
        }

		/// <summary>
		/// Decodes into this instance rather than a new one, so any field missing from the buffer
		/// keeps its current value.
		/// </summary>
		public override object Deserializer(byte[] i_Buffer)
        {
            return PBCustomizeCostume.Deserialize(i_Buffer,this);
        }



		#region Serialize

		/// <summary>
		/// Writes all five fields every time, even when they are zero. Each key byte is the field
		/// number shifted left three bits with wire type 0 (varint): 1&lt;&lt;3 = 8, 2&lt;&lt;3 =
		/// 16, up to 5&lt;&lt;3 = 40. Each int is widened to ulong, so a negative ID sign-extends
		/// and takes ten varint bytes.
		/// </summary>
		public static void Serialize(Stream stream, PBCustomizeCostume instance)
        {
            var msField = ProtocolParser.Stack.Pop();

			//Field 1, Type uint64
            stream.WriteByte(8);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.CharacterId);
						
			//Field 2, Type uint64
            stream.WriteByte(16);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.HeadCostumeId);
			
			//Field 3, Type uint64
            stream.WriteByte(24);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.FaceCostumeId);
			
			//Field 4, Type uint64
            stream.WriteByte(32);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.UpperCostumeId);
			
			//Field 5, Type uint64
            stream.WriteByte(40);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.LowerCostumeId);
									
            ProtocolParser.Stack.Push(msField);
            
            return;
        }

        /// <summary>
        /// Returns only the field bytes, with no length prefix.
        /// </summary>
        public static byte[] SerializeToBytes(PBCustomizeCostume instance)
        {
            using (var ms = new MemoryStream())
            {
                PBCustomizeCostume.Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Prefixes the bytes with their length as a varint; for example, a 10-byte message gets
        /// one leading byte of value 10. DeserializeLengthDelimited reads this format.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream,PBCustomizeCostume instance)
        {
            byte[] data = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }







        #endregion

        #region Deserialize
        
		/// <summary>
		/// Reads until the end of the stream, so the stream must hold this message and nothing
		/// after it.
		/// </summary>
		public static PBCustomizeCostume Deserialize(Stream stream)
        {
            var instance = new PBCustomizeCostume();
            PBCustomizeCostume.Deserialize(stream, instance);
            return instance;
        }

        public static PBCustomizeCostume DeserializeLengthDelimited(Stream stream)
        {
            var instance = new PBCustomizeCostume();
            PBCustomizeCostume.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// Reads exactly length bytes from the current position and then stops.
        /// </summary>
        public static PBCustomizeCostume DeserializeLength(Stream stream, int length)
        {
            var instance = new PBCustomizeCostume();
            PBCustomizeCostume.DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// Wraps the buffer in a MemoryStream, so the whole array is taken as one message.
        /// </summary>
        public static PBCustomizeCostume Deserialize(byte[] buffer)
        {
            var instance = new PBCustomizeCostume();
            using (var ms = new MemoryStream(buffer))
                PBCustomizeCostume.Deserialize(ms, instance);
            return instance;
        }

        public static PBCustomizeCostume Deserialize(byte[] buffer,PBCustomizeCostume instance)
        {
            using (var ms = new MemoryStream(buffer))
        	{
	            PBCustomizeCostume.Deserialize(ms, instance);
			}
            return instance;
        }

        /// <summary>
        /// Loops until ReadByte returns -1. Key bytes 8 to 40 are the five known varint fields.
        /// Each value is cast from ulong to int, which keeps the low 32 bits in the default
        /// unchecked context, so a sign-extended negative value comes back as the original int.
        /// </summary>
        public static PBCustomizeCostume Deserialize(Stream stream, PBCustomizeCostume instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;

                switch (keyByte)
                {
							
					case 8:
						instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					
					case 16:
						instance.HeadCostumeId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					
					case 24:
						instance.FaceCostumeId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					
					case 32:
						instance.UpperCostumeId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					
					case 40:
						instance.LowerCostumeId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
                
					
                }

                    // Reached only for keys not matched above, including a known field number sent
                    // with another wire type. The key is parsed in full and its value skipped, but
                    // field number 0 is rejected.
                    var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    uint field = key.Field;

                    if(field == 0)
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                    ProtocolParser.SkipKey(stream, key);
            }

            
            return instance;
        }
        
		public static PBCustomizeCostume DeserializeLengthDelimited(Stream stream, PBCustomizeCostume instance)
        {
            // The varint length is added to the position after the prefix. For example, prefix 10
            // read with the stream at position 1 gives a limit of 11. The stream must support
            // Position.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
            	// Landing exactly on the limit ends the message, and a value that read past the
            	// limit throws. End of stream before the limit throws EndOfStreamException.
            	if(stream.Position >= limit)
            		if(stream.Position == limit)
            			break;
            		else
            			throw new ProtocolBufferException("Read past max limit");
            		
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();

                switch (keyByte)
                {
							
					case 8:
						instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					
					case 16:
						instance.HeadCostumeId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					
					case 24:
						instance.FaceCostumeId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					
					case 32:
						instance.UpperCostumeId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					
					case 40:
						instance.LowerCostumeId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
                
					
                }

                    var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    uint field = key.Field;

                    if(field == 0)
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                    ProtocolParser.SkipKey(stream, key);
            }

            
            return instance;
        }

        public static PBCustomizeCostume DeserializeLength(Stream stream, int length, PBCustomizeCostume instance)
        {
            // Same loop as the length-delimited reader, but the limit comes from the length
            // argument instead of a prefix.
            long limit = stream.Position + length;
            while (true)
            {
            	if(stream.Position >= limit)
            		if(stream.Position == limit)
            			break;
            		else
            			throw new ProtocolBufferException("Read past max limit");
            		
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();

                switch (keyByte)
                {
							
					case 8:
						instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					
					case 16:
						instance.HeadCostumeId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					
					case 24:
						instance.FaceCostumeId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					
					case 32:
						instance.UpperCostumeId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					
					case 40:
						instance.LowerCostumeId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
                
					
                }

                    var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    uint field = key.Field;

                    if(field == 0)
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                    ProtocolParser.SkipKey(stream, key);
            }

            
            return instance;
        }
        #endregion
        
        
        /// <summary>
        /// Builds a one-line debug string with the character ID and its ECharacter name, then each
        /// costume ID followed by the output of PBStrBase.GetHex, ending in a newline.
        /// </summary>
        public override string GetDesc()
        {
            var sb = new StringBuilder();
			sb.Append("CharaID: " + CharacterId + "(" + ((ECharacter)CharacterId) + ")");
			sb.Append(" Head: " + HeadCostumeId + PBStrBase.GetHex(HeadCostumeId));
			sb.Append(" Face: " + FaceCostumeId + PBStrBase.GetHex(FaceCostumeId));
			sb.Append(" Upper: " + UpperCostumeId + PBStrBase.GetHex(UpperCostumeId));
			sb.Append(" Lower: " + LowerCostumeId + PBStrBase.GetHex(LowerCostumeId));
			sb.Append("\n");
			return sb.ToString();
        }
		#endregion
	}

}
