/*
 * Message base whose command number and byte conversions default to 0 and null until overridden.
 */
using System;


namespace Pb
{
	[global::System.Serializable]
	public class PBBase : PBStrBase
	{
        public virtual uint CmdNo => 0;

        public virtual byte[] Serializer() { return null; }
        public virtual object Deserializer(byte[] i_Buffer) { return null; }
    }
}
