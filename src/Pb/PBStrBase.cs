/*
 * Supplies display helpers for messages: a bracketed short type name, a description that
 * subclasses override, and hex and date formatting for log text.
 */
using System;

namespace Pb
{
	[global::System.Serializable]
	public class PBStrBase
	{
        /// <summary>
        /// With the default ToString, "Pb.PBWeaponRepairResp" has its last dot at index 2, so the
        /// substring from 3 gives "&lt;PBWeaponRepairResp&gt;"; with no dot the index is -1 and the
        /// whole name is kept.
        /// </summary>
        public virtual string GetName()
        {
            string className = this.ToString();
            int index = className.LastIndexOf('.');
            return "<" + className.Substring(index + 1, (className.Length - 1) - index) + ">";
        }
        public virtual string GetDesc()
        {
            return NOT_IMPLEMENTED;
        }
        public virtual string GetNameDesc()
        {
            return GetName() + " " + GetDesc();
        }
        /// <summary>
        /// Values below 10, negatives included, give an empty string; 255 gives "(0x000000ff)".
        /// </summary>
        public static string GetHex(int i_IntVal)
        {
            return i_IntVal >= 10 ? "(0x" + i_IntVal.ToString("x8") + ")" : string.Empty;
        }
        public static string GetHex(long i_LongVal)
        {
            return i_LongVal >= 10 ? "(0x" + i_LongVal.ToString("x8") + ")" : string.Empty;
        }

        /// <summary>
        /// Treats the value as UTC ticks and shows it in local time; 0, or any value outside the
        /// open range, gives "(n/a)".
        /// </summary>
        public static string GetDateTime(long i_Val)
        {
            if (i_Val > DateTime.MinValue.Ticks && i_Val < DateTime.MaxValue.Ticks)
            {
                DateTime tDT = new DateTime(i_Val, DateTimeKind.Utc);
                return tDT.ToLocalTime().ToString();
            }
            return "(n/a)";
        }
        public const string LINE_BREAK = "\n";
        public const string NO_PARAM = "(no param)";

        public const string NOT_IMPLEMENTED = "(GetDesc() not implemented)";
	}
	
}
