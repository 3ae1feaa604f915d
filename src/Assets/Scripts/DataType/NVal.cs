/*
 * Holds the same five base-10000 chunks as EVal, a lowest through e highest, as plain ints, and
 * serves as the working type in EVal's Div and Mul loops. Integer parsing, carrying Add, borrowing
 * and clamping Sub, and the top-chunk BiggerThan follow the same rules as in EVal. IsSame adds the
 * exact equality that the division loop needs.
 */
using System;
using UnityEngine;

namespace DataType
{
    [Serializable]
    public class NVal
    {
        //共五个
        public int e;
        public int d;
        public int c;
        public int b;
        public int a;

        /// <summary>
        /// Reads the current value out of each chunk's SInt wrapper.
        /// </summary>
        public NVal(EVal val)
        {
            this.e = val.e.Get();
            this.d = val.d.Get();
            this.c = val.c.Get();
            this.b = val.b.Get();
            this.a = val.a.Get();
        }

        /// <summary>
        /// Splits val.ToString() into groups of four digits from the right, with at most five
        /// groups: 123456789 gives c = 1, b = 2345, a = 6789.
        /// </summary>
        public NVal(int val)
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

            this.e = iVals[0];
            this.d = iVals[1];
            this.c = iVals[2];
            this.b = iVals[3];
            this.a = iVals[4];
        }

        //加法运算
        public void Add(NVal val)
        {
            this.a += val.a;
            int sumA = this.a;
            if (sumA >= 10000)
            {
                int carry = sumA / 10000;
                this.b += carry;
                this.a -= carry * 10000;
            }

            this.b += val.b;
            int sumB = this.b;
            if (sumB >= 10000)
            {
                int carry = sumB / 10000;
                this.c += carry;
                this.b -= carry * 10000;
            }

            this.c += val.c;
            int sumC = this.c;
            if (sumC >= 10000)
            {
                int carry = sumC / 10000;
                this.d += carry;
                this.c -= carry * 10000;
            }

            this.d += val.d;
            int sumD = this.d;
            if (sumD >= 10000)
            {
                int carry = sumD / 10000;
                this.e += carry;
                this.d -= carry * 10000;
            }

            this.e += val.e;
        }

        //减法运算
        public void Sub(NVal val)
        {
            this.a -= val.a;
            this.b -= val.b;
            this.c -= val.c;
            this.d -= val.d;
            this.e -= val.e;

            if (a < 0)
            {
                this.a += 10000;
                this.b--;
            }
            if (this.b < 0)
            {
                this.b += 10000;
                this.c--;
            }
            if (this.c < 0)
            {
                this.c += 10000;
                this.d--;
            }
            if (this.d < 0)
            {
                this.d += 10000;
                this.e--;
            }
            if (this.a < 0 || this.b < 0 || this.c < 0 || this.d < 0 || this.e < 0)
            {
                this.a = 0;
                this.b = 0;
                this.c = 0;
                this.d = 0;
                this.e = 0;
            }
        }

        /// <summary>
        /// The sum is zero only for a true zero while no chunk is negative, which the clamp in Sub
        /// keeps true for its results.
        /// </summary>
        public bool IsZero()
        {
            if (this.e + this.d + this.c + this.b + this.a == 0) return true;
            return false;
        }

        /// <summary>
        /// Checks exact chunk-by-chunk equality, highest chunk first. The division loop uses it to
        /// count a remainder that equals the divisor.
        /// </summary>
        public bool IsSame(NVal val)
        {
            if (this.e != val.e)
            {
                return false;
            }
            if (this.d != val.d)
            {
                return false;
            }
            if (this.c != val.c)
            {
                return false;
            }
            if (this.b != val.b)
            {
                return false;
            }
            if (this.a != val.a)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Strict greater-than: the highest positive chunk is compared first, then chunk by chunk
        /// downward. Equal values return false.
        /// </summary>
        public bool BiggerThan(NVal val)
        {
            int topChunk = 0;
            int[] chunks = new int[5] { a, b, c, d, e };
            int targetTopChunk = 0;
            int[] targetChunks = new int[5] { val.a, val.b, val.c, val.d, val.e };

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
    }
}
