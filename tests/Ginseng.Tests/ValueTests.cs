/*
 * Tests the chunked big-number types IVal, EVal and YVal: carrying, borrowing with a floor at
 * zero, multiplying, dividing, comparing, ratios and text output. xUnit builds a new instance for
 * each test, so the constructor resets Engine and makes a fresh DataMgr every time. Tests switch
 * DataMgr.instance.isEnglish, which is why parallel test runs are turned off for the whole
 * assembly.
 */
using DataType;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ginseng.Tests
{
	// The value rules that money, gold and counts rest on (IVal, EVal and their helpers NVal, YVal).
	public class ValueTests
	{
		public ValueTests()
		{
			Engine.Reset();
			DataMgr data = new GameObject("DataMgr").AddComponent<DataMgr>();
			data.isEnglish = true;
			// In Korean mode ToString takes its unit words from these keys: Eval1 goes after the
			// second four-digit chunk and Eval2 after the third.
			data._localTxt["Eval1"] = "만";
			data._localTxt["Eval2"] = "억";
		}

		[Fact]
		public void AddCarriesAcrossFourDigitChunks()
		{
			IVal i = new IVal(9999);
			i.Add(1);
			Assert.Equal("10,000", i.ToCommaString());
			// 10,000 plus 99,999,990,000: the middle chunks 0001 and 9999 add up to 10000, so one
			// is carried into the top chunk 999, which becomes 1000.
			i.Add(new IVal("99999990000"));
			Assert.Equal("100,000,000,000", i.ToCommaString());
			// The carry runs on through the 9999 chunks above the added one.
			DataMgr.instance.isEnglish = false;
			i = new IVal(99999999);
			i.Add(1);
			Assert.Equal("1억", i.ToString());
			YVal y = new YVal(99999999);
			y.Add(new YVal(1));
			Assert.Equal("1억", new IVal(y).ToString());

			EVal e = new EVal(99999999);
			e.Add(1);
			Assert.Equal("100,000,000", e.ToCommaString());
		}

		[Fact]
		public void SubBorrowsAndNeverGoesBelowZero()
		{
			IVal i = new IVal(100000000);
			i.Sub(1);
			Assert.Equal("99,999,999", i.ToCommaString());
			// Subtracting more than the value leaves zero rather than a negative number.
			i.Sub(new IVal(100000000));
			Assert.True(i.IsZero());

			EVal e = new EVal(10000);
			e.Sub(1);
			Assert.Equal("9,999", e.ToCommaString());
			e.Sub(10000);
			Assert.True(e.IsZero());
		}

		[Fact]
		public void MulAndDivWorkOverChunks()
		{
			Assert.Equal("37,035", new IVal(12345).Mul(new IVal(3)).ToCommaString());
			Assert.Equal("12,345,678", new IVal(123456789).Div(new IVal(10)).ToCommaString());
			Assert.Equal("5", new IVal(100000).Div(new IVal(20000)).ToCommaString());

			Assert.Equal("37,035", new EVal(12345).Mul(new EVal(3)).ToCommaString());
			Assert.Equal("12,345,678", new EVal(123456789).Div(new EVal(10)).ToCommaString());
			Assert.Equal("5", new EVal(100000).Div(new EVal(20000)).ToCommaString());
		}

		[Fact]
		public void BiggerThanComparesHighChunksFirst()
		{
			Assert.True(new IVal(10000).BiggerThan(new IVal(9999)));
			Assert.False(new IVal(9999).BiggerThan(new IVal(10000)));
			Assert.False(new IVal(10000).BiggerThan(new IVal(10000)));
			// Chunks 2|0001|0000 against 1|0009|9999: the top chunk decides the result even though
			// the lower chunks are smaller.
			Assert.True(new IVal("200010000").BiggerThan(new IVal("100099999")));
			Assert.True(new YVal(10000).BiggerThan(new YVal(5)));
			Assert.False(new YVal(10005).IsSame(new YVal(5)));

			Assert.True(new EVal(10000).BiggerThan(new EVal(9999)));
			Assert.False(new EVal(9999).BiggerThan(new EVal(10000)));
			Assert.False(new EVal(10000).BiggerThan(new EVal(10000)));
		}

		[Fact]
		public void PercentBringsBothValuesToOneScale()
		{
			Assert.Equal(0.5f, new IVal(5000).Percent(new IVal(10000)));
			// 100,000,000 over 50,000 gives 2000, so the result is a plain ratio, not a value
			// times 100.
			Assert.Equal(2000f, new IVal(100000000).Percent(new IVal(50000)));
			Assert.Equal(2000f, new EVal(100000000).Percent(new EVal(50000)));
		}

		[Fact]
		public void ToStringUsesKoreanUnitsOrCommas()
		{
			IVal i = new IVal(123456789);
			EVal e = new EVal(123456789);
			Assert.Equal("123,456,789", i.ToString());
			Assert.Equal("123,456,789", e.ToString());

			DataMgr.instance.isEnglish = false;
			Assert.Equal("1억2345만6789", i.ToString());
			Assert.Equal("1억2345만6789", e.ToString());
			Assert.Equal("0", new IVal(0).ToString());
		}
	}
}
