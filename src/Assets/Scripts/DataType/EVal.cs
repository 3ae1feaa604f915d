/*
 * Represents an amount as five base-10000 chunks in SInt wrappers, a lowest through e highest, so
 * the value is e·10^16 + d·10^12 + c·10^8 + b·10^4 + a. Integers and strings are split into chunks
 * by inserting a comma every four digits from the right and parsing each group. Add and Sub carry
 * and borrow between neighbouring chunks, and Sub clamps a result below zero to zero. Div and Mul
 * run their loops on NVal copies, while BiggerThan and Percent compare chunk arrays. ToString
 * picks localized unit text or comma grouping depending on DataMgr.instance.isEnglish.
 */
using System;
using System.Text;
using UnityEngine;

namespace DataType
{
    [Serializable]
    public class EVal
    {
        //共五个
        public SInt e;
        public SInt d;
        public SInt c;
        public SInt b;
        public SInt a;

        /// <summary>
        /// Scratch buffer shared by ToString and ToCommaString, cleared at the start of each call.
        /// </summary>
        StringBuilder sb;

        /// <summary>
        /// Builds a new SInt for each chunk, so the copy holds no chunk objects of val; Get and Set
        /// rely on this.
        /// </summary>
        public EVal(EVal val)
        {
            e = new SInt(val.e);
            d = new SInt(val.d);
            c = new SInt(val.c);
            b = new SInt(val.b);
            a = new SInt(val.a);
            sb = new StringBuilder();
        }

        /// <summary>
        /// Arguments run from the highest chunk to the lowest and are stored as given, with no
        /// carrying, so each should already be in 0..9999.
        /// </summary>
        public EVal(int e, int d, int c, int b, int a)
        {
            this.e = new SInt(e);
            this.d = new SInt(d);
            this.c = new SInt(c);
            this.b = new SInt(b);
            this.a = new SInt(a);
            sb = new StringBuilder();
        }

        /// <summary>
        /// Converts back from the plain-int NVal form that Div and Mul use for their results.
        /// </summary>
        public EVal(NVal val)
        {
            e = new SInt(val.e);
            d = new SInt(val.d);
            c = new SInt(val.c);
            b = new SInt(val.b);
            a = new SInt(val.a);
            sb = new StringBuilder();
        }

        /// <summary>
        /// Without a comma, the digits are grouped in fours from the right, with at most four
        /// commas. With commas, each comma-separated group is taken as one chunk exactly as
        /// written, so "1,5" gives b = 1 and a = 5, which is 10005.
        /// </summary>
        public EVal(string str)
        {
            int charNum = 0;
            if (!str.Contains(","))
            {
                int commaNum = 4;
                int _num = 4;
                for (int i = str.Length - 1; i >= 0; i--)
                {
                    charNum++;
                    // i > 0 keeps a comma off the front of the string. Inserting at i only shifts
                    // characters to the right of the scan, so the countdown stays on the original
                    // digits.
                    if (charNum == _num && i > 0)
                    {
                        if (commaNum > 0)
                        {
                            str = str.Insert(i, ",");
                            commaNum--;
                        }
                        _num += 4;
                    }
                }
            }
            // Example: "123456789" has become "1,2345,6789". Groups fill iVals from index 4
            // downward, giving a = 6789, b = 2345 and c = 1. At most five groups fit in iVals.
            string[] valList = str.Split(new string[] { "," }, StringSplitOptions.None);
            int[] iVals = new int[5];
            charNum = 4;
            for (int i = valList.Length - 1; i >= 0; i--)
            {
                iVals[charNum] = Convert.ToInt32(valList[i]);
                charNum--;
            }

            e = new SInt(iVals[0]);
            d = new SInt(iVals[1]);
            c = new SInt(iVals[2]);
            b = new SInt(iVals[3]);
            a = new SInt(iVals[4]);

            sb = new StringBuilder();
        }

        /// <summary>
        /// Uses the same grouping as the string constructor, applied to val.ToString(). An int has
        /// at most ten digits, so only a, b and c are filled: 2147483647 gives c = 21, b = 4748, a
        /// = 3647.
        /// </summary>
        public EVal(int val)
        {
            string valStr = val.ToString();
            int commaNum = 4;
            int _num = 4;
            int charNum = 0;
            for (int i = valStr.Length - 1; i >= 0; i--)
            {
                charNum++;
                if (charNum == _num && i > 0)
                {
                    if (commaNum > 0)
                    {
                        valStr = valStr.Insert(i, ",");
                        commaNum--;
                    }
                    _num += 4;
                }
            }
            string[] valList = valStr.Split(new string[] { "," }, StringSplitOptions.None);
            int[] iVals = new int[5];
            charNum = 4;
            for (int i = valList.Length - 1; i >= 0; i--)
            {
                iVals[charNum] = Convert.ToInt32(valList[i]);
                charNum--;
            }

            e = new SInt(iVals[0]);
            d = new SInt(iVals[1]);
            c = new SInt(iVals[2]);
            b = new SInt(iVals[3]);
            a = new SInt(iVals[4]);

            sb = new StringBuilder();
        }

        /// <summary>
        /// Builds a full copy first and then takes its chunk objects, so afterwards this value
        /// shares no SInt objects with val.
        /// </summary>
        public void Set(EVal val)
        {
            EVal target = new EVal(val);
            e = target.e;
            d = target.d;
            c = target.c;
            b = target.b;
            a = target.a;
        }

        /// <summary>
        /// Parses val through the int constructor and adopts the chunk objects of that temporary,
        /// replacing all five chunks.
        /// </summary>
        public void Set(int val)
        {
            EVal target = new EVal(val);
            e = target.e;
            d = target.d;
            c = target.c;
            b = target.b;
            a = target.a;
        }

        //加法运算
        public void Add(EVal val)
        {
            this.a.Add(val.a.Get());
            int sumA = this.a.Get();
            if (sumA >= 10000)
            {
                int carry = sumA / 10000;
                this.b.Add(carry);
                this.a.Sub(carry * 10000);
            }

            this.b.Add(val.b.Get());
            int sumB = this.b.Get();
            if (sumB >= 10000)
            {
                int carry = sumB / 10000;
                this.c.Add(carry);
                this.b.Sub(carry * 10000);
            }

            this.c.Add(val.c.Get());
            int sumC = this.c.Get();
            if (sumC >= 10000)
            {
                int carry = sumC / 10000;
                this.d.Add(carry);
                this.c.Sub(carry * 10000);
            }

            this.d.Add(val.d.Get());
            int sumD = this.d.Get();
            if (sumD >= 10000)
            {
                int carry = sumD / 10000;
                this.e.Add(carry);
                this.d.Sub(carry * 10000);
            }

            this.e.Add(val.e.Get());
        }

        /// <summary>
        /// Formats val with commas every four digits and parses it with the string constructor,
        /// which gives the same chunks as new EVal(val).
        /// </summary>
        public void Add(int val)
        {
            string valStr = val.ToString();
            int commaNum = 4;
            int _num = 4;
            int charNum = 0;
            for (int i = valStr.Length - 1; i >= 0; i--)
            {
                charNum++;
                if (charNum == _num && i > 0)
                {
                    if (commaNum > 0)
                    {
                        valStr = valStr.Insert(i, ",");
                        commaNum--;
                    }
                    _num += 4;
                }
            }

            EVal target = new EVal(valStr);
            this.Add(target);
        }

        //减法运算
        public void Sub(EVal val)
        {
            this.a.Sub(val.a.Get());
            this.b.Sub(val.b.Get());
            this.c.Sub(val.c.Get());
            this.d.Sub(val.d.Get());
            this.e.Sub(val.e.Get());

            if (a.Get() < 0)
            {
                this.a.Add(10000);
                this.b.Sub(1);
            }
            if (this.b.Get() < 0)
            {
                this.b.Add(10000);
                this.c.Sub(1);
            }
            if (this.c.Get() < 0)
            {
                this.c.Add(10000);
                this.d.Sub(1);
            }
            if (this.d.Get() < 0)
            {
                this.d.Add(10000);
                this.e.Sub(1);
            }
            // A chunk that is still negative here means the result went below zero, so the whole
            // value is clamped to zero.
            if (this.a.Get() < 0 || this.b.Get() < 0 || this.c.Get() < 0 || this.d.Get() < 0 || this.e.Get() < 0)
            {
                this.a.Set(0);
                this.b.Set(0);
                this.c.Set(0);
                this.d.Set(0);
                this.e.Set(0);
            }
        }

        /// <summary>
        /// Groups the digits of val into a chunked string and subtracts the parsed value, with the
        /// same borrow and clamp rules.
        /// </summary>
        public void Sub(int val)
        {
            string valStr = val.ToString();
            int commaNum = 4;
            int _num = 4;
            int charNum = 0;
            for (int i = valStr.Length - 1; i >= 0; i--)
            {
                charNum++;
                if (charNum == _num && i > 0)
                {
                    if (commaNum > 0)
                    {
                        valStr = valStr.Insert(i, ",");
                        commaNum--;
                    }
                    _num += 4;
                }
            }

            EVal target = new EVal(valStr);

            this.Sub(target);
        }

        /// <summary>
        /// Returns the integer quotient of this divided by val as a new EVal and leaves this
        /// unchanged.
        /// </summary>
        public EVal Div(EVal val)
        {
            // A divisor above 9999 spans several chunks, so the quotient is found by repeated
            // subtraction on NVal copies. The loop makes one pass per unit of the quotient.
            if (val.BiggerThan(new EVal(9999)))
            {
                NVal remainder = new NVal(this);
                NVal quotientNVal = new NVal(0);
                NVal divisorNVal = new NVal(val);
                NVal oneNVal = new NVal(1);

                // NVal.Sub clamps to zero when the remainder is smaller than the divisor, and that
                // final subtraction is not counted; a remainder equal to the divisor is counted
                // through IsSame. Example: 25000 / 10000 counts 15000 and 5000, then clamps,
                // giving 2.
                while (!remainder.IsZero())
                {
                    if (remainder.IsSame(divisorNVal))
                    {
                        remainder.Sub(divisorNVal);
                        quotientNVal.Add(oneNVal);
                    }
                    else
                    {
                        remainder.Sub(divisorNVal);
                        if (!remainder.IsZero())
                        {
                            quotientNVal.Add(oneNVal);
                        }
                    }
                }
                return new EVal(quotientNVal);
            }

            // Otherwise val fits in chunk a, and long division runs from e down. Each remainder
            // times 10000 moves into the next lower chunk, at most 9998 × 10000 + 9999, which fits
            // in an int. A zero divisor throws DivideByZeroException. Example: b = 1, a = 2345
            // divided by 7 carries 1 into a as 12345, giving a = 1763.
            int divisor = val.a.Get();

            NVal dividend = new NVal(this);
            int chunkE = dividend.e;
            int chunkD = dividend.d;
            int chunkC = dividend.c;
            int chunkB = dividend.b;
            int chunkA = dividend.a;

            int quotE = chunkE / divisor;
            chunkD += (chunkE % divisor) * 10000;
            int quotD = chunkD / divisor;
            chunkC += (chunkD % divisor) * 10000;
            int quotC = chunkC / divisor;
            chunkB += (chunkC % divisor) * 10000;
            int quotB = chunkB / divisor;
            chunkA += (chunkB % divisor) * 10000;
            int quotA = chunkA / divisor;

            dividend.e = quotE;
            dividend.d = quotD;
            dividend.c = quotC;
            dividend.b = quotB;
            dividend.a = quotA;

            return new EVal(dividend);
        }

        /// <summary>
        /// Multiplies by repeated addition: the larger operand is added to itself (smaller − 1)
        /// times, so run time grows with the smaller operand. Example: 3 × 5 starts with product 5
        /// and counter 2, then adds 5 twice to reach 15.
        /// </summary>
        public EVal Mul(EVal val)
        {
            NVal product = null;
            NVal multiplicand = null;
            NVal multiplierNVal = null;
            if (this.BiggerThan(val))
            {
                product = new NVal(this);
                multiplicand = new NVal(this);
                multiplierNVal = new NVal(val);
            }
            else
            {
                product = new NVal(val);
                multiplicand = new NVal(val);
                multiplierNVal = new NVal(this);
            }

            NVal oneNVal = new NVal(1);
            // A zero larger operand means both are zero. The early returns matter because the
            // clamping Sub would leave a zero counter at zero, and the larger operand would be
            // returned unchanged.
            if (product.IsZero())
            {
                return new EVal(product);
            }

            if (multiplierNVal.IsZero())
            {
                return new EVal(multiplierNVal);
            }

            multiplierNVal.Sub(oneNVal);
            while (!multiplierNVal.IsZero())
            {
                product.Add(multiplicand);
                multiplierNVal.Sub(oneNVal);
            }

            return new EVal(product);
        }

        /// <summary>
        /// Returns this / targetVal as a fraction, so half gives 0.5. The result is a float
        /// estimate built from the top two chunks of each value; lower chunks are ignored.
        /// </summary>
        public float Percent(EVal targetVal)
        {
            int topChunk = 0;
            int[] chunks = new int[5] { this.a.Get(), this.b.Get(), this.c.Get(), this.d.Get(), this.e.Get() };
            int targetTopChunk = 0;
            int[] targetChunks = new int[5] { targetVal.a.Get(), targetVal.b.Get(), targetVal.c.Get(), targetVal.d.Get(), targetVal.e.Get() };

            // Both indexes end at the highest chunk that is positive, from 0 for a to 4 for e, or
            // 0 for a zero value.
            for (int i = 0; i < 5; i++)
            {
                if (chunks[i] > 0)
                {
                    topChunk = i;
                }

                if (targetChunks[i] > 0)
                {
                    targetTopChunk = i;
                }
            }
            // When the chunks are two or more apart, the ratio is below 1/10000 and is reported as
            // 0.
            if (targetTopChunk - topChunk > 1) return 0;

            float numerator = 0f;
            float denominator = 0f;

            // Each side is read as top × 10000 + next chunk, and then the scales are matched.
            // Example: 5000 against 10000 gives 5000 / (1 × 10000 + 0) = 0.5. If this has its top
            // in d and the target has its top in b, the numerator is multiplied by 10000². A zero
            // target makes the denominator 0, and float division then gives infinity or NaN.
            if (targetTopChunk > 0)
            {
                denominator += (float)targetChunks[targetTopChunk] * 10000 + targetChunks[targetTopChunk - 1];
            }
            else
            {
                denominator += targetChunks[targetTopChunk];
            }

            if (topChunk > 0)
            {
                numerator += (float)chunks[topChunk] * 10000 + chunks[topChunk - 1];
                if (targetTopChunk - topChunk == 1)
                {
                    denominator *= 10000;
                }
                if (topChunk > targetTopChunk)
                {
                    numerator *= (float)Math.Pow(10000, topChunk - Math.Max(targetTopChunk, 1));
                }
            }
            else
            {
                numerator += chunks[topChunk];
            }

            return numerator / denominator;
        }

        /// <summary>
        /// Returns a copy, so the caller can change it without touching this value.
        /// </summary>
        public EVal Get()
        {
            return new EVal(this);
        }

        /// <summary>
        /// Strict greater-than. The value whose highest positive chunk sits higher wins. On a tie,
        /// chunks are compared from that index down, and equal values return false.
        /// </summary>
        public bool BiggerThan(EVal val)
        {
            int topChunk = 0;
            int[] chunks = new int[5] { this.a.Get(), this.b.Get(), this.c.Get(), this.d.Get(), this.e.Get() };
            int targetTopChunk = 0;
            int[] targetChunks = new int[5] { val.a.Get(), val.b.Get(), val.c.Get(), val.d.Get(), val.e.Get() };

            for (int i = 0; i < 5; i++)
            {
                if (chunks[i] > 0)
                {
                    topChunk = i;
                }

                if (targetChunks[i] > 0)
                {
                    targetTopChunk = i;
                }
            }

            if (topChunk > targetTopChunk) return true;
            else if (topChunk == targetTopChunk)
            {
                for (int i = topChunk; i >= 0; i--)
                {
                    if (chunks[i] > targetChunks[i]) return true;
                    else if (chunks[i] < targetChunks[i]) return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// The sum of the chunks is zero only for a true zero while no chunk is negative, which the
        /// clamp in Sub keeps true.
        /// </summary>
        public bool IsZero()
        {
            if (this.e.Get() + this.d.Get() + this.c.Get() + this.b.Get() + this.a.Get() == 0) return true;
            return false;
        }

        /// <summary>
        /// In English mode this delegates to ToCommaString. Otherwise each positive chunk is
        /// followed by the localized text for keys Eval4 (e) down to Eval1 (b). Chunk a has no
        /// unit, zero chunks are skipped and an all-zero value gives "0". Example: c = 1, a = 5
        /// gives "1" + text for Eval2 + "5".
        /// </summary>
        public override string ToString()
        {
            if (DataMgr.instance.isEnglish)
                return ToCommaString();

            int chunkE = this.e.Get();
            int chunkD = this.d.Get();
            int chunkC = this.c.Get();
            int chunkB = this.b.Get();
            int chunkA = this.a.Get();

            sb.Length = 0;
            if (chunkE > 0)
            {
                sb.Append(chunkE.ToString());
                sb.Append(DataMgr.instance.GetLocalText("Eval4"));
            }
            if (chunkD > 0)
            {
                sb.Append(chunkD.ToString());
                sb.Append(DataMgr.instance.GetLocalText("Eval3"));
            }
            if (chunkC > 0)
            {
                sb.Append(chunkC.ToString());
                sb.Append(DataMgr.instance.GetLocalText("Eval2"));
            }
            if (chunkB > 0)
            {
                sb.Append(chunkB.ToString());
                sb.Append(DataMgr.instance.GetLocalText("Eval1"));
            }
            if (chunkA > 0)
            {
                sb.Append(chunkA.ToString());
            }
            if (sb.Length == 0)
            {
                sb.Append("0");
            }

            return sb.ToString();
        }
        /// <summary>
        /// Writes the highest positive chunk unpadded and every lower chunk padded to four digits,
        /// then inserts a comma every three digits from the right. Example: b = 12, a = 5 gives
        /// "120005", then "120,005".
        /// </summary>
        public string ToCommaString()
        {
            int chunkE = this.e.Get();
            int chunkD = this.d.Get();
            int chunkC = this.c.Get();
            int chunkB = this.b.Get();
            int chunkA = this.a.Get();
            sb.Length = 0;
            if (chunkE > 0)
            {
                sb.Append(chunkE.ToString());
            }
            if (sb.Length > 0)
            {
                sb.Append(chunkD.ToString("D4"));
            }
            else if (chunkD > 0)
            {
                sb.Append(chunkD.ToString());
            }

            if (sb.Length > 0)
            {
                sb.Append(chunkC.ToString("D4"));
            }
            else if (chunkC > 0)
            {
                sb.Append(chunkC.ToString());
            }

            if (sb.Length > 0)
            {
                sb.Append(chunkB.ToString("D4"));
            }
            else if (chunkB > 0)
            {
                sb.Append(chunkB.ToString());
            }

            if (sb.Length > 0)
            {
                sb.Append(chunkA.ToString("D4"));
            }
            else if (chunkA > 0)
            {
                sb.Append(chunkA.ToString());
            }

            if (sb.Length == 0)
            {
                sb.Append("0");
            }

            string result = sb.ToString();
            int commaNum = 3;
            int _num = 0;
            // i > 0 keeps a comma off the front, and inserting at i leaves the digits still to be
            // scanned in place.
            for (int i = result.Length - 1; i > 0; i--)
            {
                _num++;
                if (_num == commaNum)
                {
                    result = result.Insert(i, ",");
                    commaNum += 3;
                }
            }
            return result;
        }
    }
}
