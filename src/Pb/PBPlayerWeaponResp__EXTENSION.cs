/*
 * Connects the weapon response to the PBBase message contract. CmdNo reports the command number,
 * Serializer and Deserializer route to the wire code, and GetDesc builds a readable text dump with
 * a header line and one line per weapon.
 */
using System.Text;

namespace Pb {
    public partial class PBPlayerWeaponResp : PBBase {
        public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }

        /// <summary>
        /// ToArray on a MemoryStream still returns the data after Close, so closing before reading
        /// the bytes does not lose them.
        /// </summary>
        public override byte[] Serializer() {
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
                PBPlayerWeaponResp.Serialize(stream, this);
                stream.Close();
                return stream.ToArray();
            }
        }

        public override object Deserializer(byte[] i_Buffer) {
            // Decodes into this object and returns it. Weapons already in its list are kept, and
            // the decoded ones are appended.
            return Deserialize(i_Buffer, this);
        }

        public override string GetDesc() {
            StringBuilder descText = new StringBuilder();
            // When HasContents is false, nothing is appended and an empty string is returned.
            if (Weapons.HasContents()) {
                descText.Append("TotalNum: " + this.Weapons.Count);
                descText.Append("\n");
                foreach (var weapon in this.Weapons) {
                    // The stored value is taken as DateTime ticks in UTC. A value of 0 gives
                    // DateTime.MinValue and prints as n/a; any other value is shown in local time.
                    System.DateTime repairBeginDateTime = new System.DateTime(weapon.RepairBeginDate, System.DateTimeKind.Utc);
                    var repairBeginDateTimeStr = repairBeginDateTime == System.DateTime.MinValue ? "n/a" : repairBeginDateTime.ToLocalTime().ToString();
                    System.DateTime repairEndDateTime = new System.DateTime(weapon.RepairEndDate, System.DateTimeKind.Utc);
                    var repairEndDateTimeStr = repairEndDateTime == System.DateTime.MinValue ? "n/a" : repairEndDateTime.ToLocalTime().ToString();
                    descText.Append("BlgID: " + weapon.Id)
                        .Append(" WeapID: " + weapon.WeaponId + PBStrBase.GetHex(weapon.WeaponId))
                        .Append(" Type: " + weapon.WeaponType)
                        .Append(" Level: " + weapon.Level)
                        .Append(" Fatigue: " + weapon.Fatigue)
                        .Append(" RepairBegin: " + repairBeginDateTimeStr)
                        .Append(" RepairEnd: " + repairEndDateTimeStr)
                        .Append(" Status: " + weapon.WeaponStatus);
                    if (weapon.WeaponReinforceParam.IsValid()) {
                        descText.Append(" FireInterval: " + weapon.WeaponReinforceParam.FireInterval)
                                .Append(" MuzzleBlur: " + weapon.WeaponReinforceParam.MuzzleBlur)
                                .Append(" DamageToHuman: " + weapon.WeaponReinforceParam.DamageToHuman)
                                .Append(" DamageToMaterial: " + weapon.WeaponReinforceParam.DamageToMaterial)
                                .Append(" DamageAreaMaxRange: " + weapon.WeaponReinforceParam.DamageAreaMaxRange)
                                .Append(" MaxMagazineAmmoCount: " + weapon.WeaponReinforceParam.MaxMagazineAmmoCount)
                                .Append(" MaxSpareAmmoCount: " + weapon.WeaponReinforceParam.MaxSpareAmmoCount)
                                .Append(" MaxBalisticAngle: " + weapon.WeaponReinforceParam.MaxBalisticAngle);
                    }
                    // Each weapon ends with a newline, so the text is a TotalNum line followed by
                    // one line per weapon.
                    descText.Append("\n");
                }
            }

            return descText.ToString();
        }
    }
}
