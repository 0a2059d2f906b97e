/*
 * Checks the binary save helper. A serializable object with a field and a list survives a round
 * trip, and bytes the helper can't read yield null instead of an exception.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
	public class SaveDataTests
	{
		[Serializable]
		public class Sample
		{
			public int m_Level;
			public List<string> m_Names = new List<string>();
		}

		[Fact]
		public void SerializeUtility_RoundTripsASerializableObject()
		{
			var src = new Sample { m_Level = 7 };
			src.m_Names.Add("a");
			byte[] data = CSerializeUtility.Serialize(src);
			var back = CSerializeUtility.Deserialize<Sample>(data);
			Assert.Equal(7, back.m_Level);
			Assert.Equal(new[] { "a" }, back.m_Names);
		}

		[Fact]
		public void SerializeUtility_GivesDefaultForBrokenData()
		{
			// Three arbitrary bytes are no valid stream, and null is the default for this class.
			Assert.Null(CSerializeUtility.Deserialize<Sample>(new byte[] { 1, 2, 3 }));
		}
	}
}
