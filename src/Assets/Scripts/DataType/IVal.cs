/*
 * Represents an amount of any size as a growable list of base-10000 chunks in SInt wrappers,
 * lowest chunk at index 0, so [5678, 1234] means 12345678. Integers and digit strings are
 * regrouped in fours from the right. Add and Sub carry and borrow along the list, and Sub clamps a
 * negative result to zero. Div and Mul copy into the plain-int YVal for their loops and wrap the
 * result back. BiggerThan and Percent pad this list with zero chunks up to the other value's
 * length.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace DataType
{
    [Serializable]
    public class IVal
    {
        //可变列表
        public List<SInt> _v;
        /// <summary>
        /// sb holds the output of the string methods, and sb2 builds the localization key in
        /// ToString.
        /// </summary>
        StringBuilder sb;
        StringBuilder sb2;
        /// <summary>
        /// Creates a fresh SInt for each chunk and copies only its value, so the copy shares no
        /// chunk objects with val.
        /// </summary>
        public IVal(IVal val)
        {
            _v = new List<SInt>();
            for (int i = 0; i < val._v.Count; i++)
            {
                if (_v.Count == i)
                {
                    _v.Add(new SInt(0));
                }
                _v[i].Set(val._v[i].Get());
            }
            sb = new StringBuilder();
            sb2 = new StringBuilder();
        }

        public IVal(YVal val)
        {
            _v = new List<SInt>();
            for (int i = 0; i < val._v.Count; i++)
            {
                _v.Add(new SInt(val._v[i]));
            }
            sb = new StringBuilder();
            sb2 = new StringBuilder();
        }

        /// <summary>
        /// Lays the five fixed chunks of an EVal out as five list entries, with a at index 0.
        /// </summary>
        public IVal(EVal val)
        {
            _v = new List<SInt>();
            sb = new StringBuilder();
            sb2 = new StringBuilder();
            _v.Add(new SInt(val.a.Get()));
            _v.Add(new SInt(val.b.Get()));
            _v.Add(new SInt(val.c.Get()));
            _v.Add(new SInt(val.d.Get()));
            _v.Add(new SInt(val.e.Get()));
        }

        /// <summary>
        /// Commas are removed first, so here they count as digit separators, not chunk boundaries.
        /// The digits are then regrouped every four from the right, with no limit on the number of
        /// groups. Example: "12,345,678" becomes "1234,5678", giving _v = [5678, 1234].
        /// </summary>
        public IVal(string str)
        {
            int charNum = 0;
            if (str.Contains(","))
            {
                str = str.Replace(",", string.Empty);
            }

            if (!str.Contains(","))
            {
                int _num = 4;
                for (int i = str.Length - 1; i >= 0; i--)
                {
                    charNum++;
                    if (charNum == _num && i > 0)
                    {
                        str = str.Insert(i, ",");
                        _num += 4;
                    }
                }
            }
            string[] valList = str.Split(new string[] { "," }, StringSplitOptions.None);
            _v = new List<SInt>();
            // Groups are read from right to left so that the lowest group lands at index 0.
            for (int i = valList.Length - 1; i >= 0; i--)
            {
                _v.Add(new SInt(Convert.ToInt32(valList[i])));
            }
            sb = new StringBuilder();
            sb2 = new StringBuilder();
        }

        /// <summary>
        /// Uses the same regrouping as the string constructor, applied to val.ToString().
        /// </summary>
        public IVal(int val)
        {
            string valStr = val.ToString();
            int _num = 4;
            int charNum = 0;
            for (int i = valStr.Length - 1; i >= 0; i--)
            {
                charNum++;
                if (charNum == _num && i > 0)
                {
                    valStr = valStr.Insert(i, ",");
                    _num += 4;
                }
            }
            string[] valList = valStr.Split(new string[] { "," }, StringSplitOptions.None);
            _v = new List<SInt>();
            for (int i = valList.Length - 1; i >= 0; i--)
            {
                _v.Add(new SInt(Convert.ToInt32(valList[i])));
            }
            sb = new StringBuilder();
            sb2 = new StringBuilder();
        }

        /// <summary>
        /// Replaces the whole list, so the length follows val and any higher chunks this value had
        /// before are dropped.
        /// </summary>
        public void Set(IVal val)
        {
            _v = new List<SInt>();
            for (int i = 0; i < val._v.Count; i++)
            {
                if (_v.Count == i)
                {
                    _v.Add(new SInt(0));
                }
                _v[i].Set(val._v[i].Get());
            }
        }

        public void Set(YVal val)
        {
            _v = new List<SInt>();
            for (int i = 0; i < val._v.Count; i++)
            {
                _v.Add(new SInt(val._v[i]));
            }
        }

        /// <summary>
        /// Takes the chunk objects of a freshly built temporary that nothing else holds.
        /// </summary>
        public void Set(int val)
        {
            IVal target = new IVal(val);
            _v = new List<SInt>(target._v);
        }

        //加法运算
        public void Add(IVal val)
        {
            int carry = 0;
            for (int i = 0; i < val._v.Count || (i < _v.Count && _v[i].Get() >= 10000); i++)
            {
                if (_v.Count == i)
                {
                    _v.Add(new SInt(0));
                }
                int sum = _v[i].Get();
                sum += i < val._v.Count ? val._v[i].Get() : 0;
                // The carry is added to the next chunk at once. The loop condition then sees that
                // chunk at 10000 or more, even past val's length, and keeps going.
                if (sum >= 10000)
                {
                    carry = sum / 10000;
                    if (_v.Count == i + 1)
                    {
                        _v.Add(new SInt(0));
                    }
                    _v[i + 1].Add(carry);
                    sum -= carry * 10000;
                }
                _v[i].Set(sum);
            }
        }

        /// <summary>
        /// Groups the digits into a comma string, which the string constructor strips and regroups,
        /// then adds the result.
        /// </summary>
        public void Add(int val)
        {
            string valStr = val.ToString();
            int _num = 4;
            int charNum = 0;
            for (int i = valStr.Length - 1; i >= 0; i--)
            {
                charNum++;
                if (charNum == _num && i > 0)
                {
                    valStr = valStr.Insert(i, ",");
                    _num += 4;
                }
            }

            IVal target = new IVal(valStr);
            this.Add(target);
        }

        //减法运算
        public void Sub(IVal val)
        {
            for (int i = 0; i < val._v.Count; i++)
            {
                if (_v.Count == i)
                {
                    _v.Add(new SInt(0));
                }
                _v[i].Sub(val._v[i].Get());
            }

            // Makes one upward borrow pass: a negative chunk below the top gains 10000 and takes 1
            // from the next chunk, which is checked on the following step. Example: [0, 1] − [1]
            // gives [-1, 1], then [9999, 0].
            for (int i = 0; i < _v.Count; i++)
            {
                if (_v[i].Get() < 0 && _v.Count > i + 1)
                {
                    _v[i].Add(10000);
                    _v[i + 1].Sub(1);
                }
            }

            // A negative chunk left here is the top one, which means the result went below zero.
            // Every chunk is then set to 0, and the list keeps its length.
            bool isEmpty = false;
            for (int i = 0; i < _v.Count; i++)
            {
                if (_v[i].Get() < 0)
                {
                    isEmpty = true;
                }
            }

            if (isEmpty)
            {
                for (int i = 0; i < _v.Count; i++)
                {
                    _v[i].Set(0);
                }
            }
        }

        /// <summary>
        /// Groups the digits of val, parses them and subtracts the result, with the same borrow and
        /// clamp rules.
        /// </summary>
        public void Sub(int val)
        {
            string valStr = val.ToString();
            int _num = 4;
            int charNum = 0;
            for (int i = valStr.Length - 1; i >= 0; i--)
            {
                charNum++;
                if (charNum == _num && i > 0)
                {
                    _num += 4;
                    valStr = valStr.Insert(i, ",");
                }
            }

            IVal target = new IVal(valStr);

            this.Sub(target);
        }

        /// <summary>
        /// Returns the integer quotient as a new IVal and leaves this unchanged.
        /// </summary>
        public IVal Div(IVal val)
        {
            // A divisor above 9999 takes the repeated-subtraction path on YVal copies. YVal.Sub
            // clamps the last short subtraction to zero, and that step is not counted, so the loop
            // runs once per unit of the quotient.
            if (val.BiggerThan(new IVal(9999)))
            {
                YVal remainder = new YVal(this);
                YVal quotientYVal = new YVal(0);
                YVal divisorYVal = new YVal(val);
                YVal oneYVal = new YVal(1);

                while (!remainder.IsZero())
                {
                    if (remainder.IsSame(divisorYVal))
                    {
                        remainder.Sub(divisorYVal);
                        quotientYVal.Add(oneYVal);
                    }
                    else
                    {
                        remainder.Sub(divisorYVal);
                        if (!remainder.IsZero())
                        {
                            quotientYVal.Add(oneYVal);
                        }
                    }
                }
                return new IVal(quotientYVal);
            }

            // Otherwise the divisor is the lowest chunk. Long division runs from the top chunk
            // down, carrying each remainder times 10000 into the next lower chunk of the working
            // copy. Example: [2345, 1] / 7 carries 1 into index 0 as 12345, giving [1763, 0]. A
            // zero divisor throws DivideByZeroException.
            int divisor = val._v[0].Get();

            YVal dividend = new YVal(this);
            // Starts as a copy of the chunk values, so it has the right size, and each entry is
            // overwritten with that chunk's quotient.
            List<int> quotientChunks = new List<int>(dividend._v);

            for (int i = _v.Count - 1; i >= 0; i--)
            {
                quotientChunks[i] = dividend._v[i] / divisor;
                if (i - 1 >= 0)
                    dividend._v[i - 1] += (dividend._v[i] % divisor) * 10000;
            }

            for (int i = 0; i < quotientChunks.Count; i++)
            {
                dividend._v[i] = quotientChunks[i];
            }
            return new IVal(dividend);
        }

        /// <summary>
        /// Uses repeated addition, as in the fixed-size version: the larger operand is added
        /// (smaller − 1) times, so a large multiplier costs many loop passes.
        /// </summary>
        public IVal Mul(IVal val)
        {
            YVal product = null;//初始值值
            YVal multiplicand = null;//增加量
            YVal multiplierYVal = null;//参与操作的量
            if (this.BiggerThan(val))
            {
                product = new YVal(this);
                multiplicand = new YVal(this);
                multiplierYVal = new YVal(val);
            }
            else
            {
                product = new YVal(val);
                multiplicand = new YVal(val);
                multiplierYVal = new YVal(this);
            }

            YVal oneYVal = new YVal(1);
            // The zero checks are needed because the clamping Sub would otherwise leave the
            // counter at zero and return the larger operand unchanged.
            if (product.IsZero())
            {
                return new IVal(product);
            }

            if (multiplierYVal.IsZero())
            {
                return new IVal(multiplierYVal);
            }

            multiplierYVal.Sub(oneYVal);
            while (!multiplierYVal.IsZero())
            {
                product.Add(multiplicand);
                multiplierYVal.Sub(oneYVal);
            }

            return new IVal(product);
        }

        /// <summary>
        /// Uses the same top-two-chunk float estimate as the fixed-size version. It returns this /
        /// targetVal as a fraction, and 0 when the target's top chunk is two or more above this
        /// one's.
        /// </summary>
        public float Percent(IVal targetVal)
        {
            int topChunk = 0;
            int targetTopChunk = 0;

            // Scans up to the longer of the two lists, padding this with zero chunks, and records
            // the highest index with a positive chunk on each side.
            for (int i = 0; i < targetVal._v.Count || i < _v.Count; i++)
            {
                if (_v.Count == i)
                {
                    _v.Add(new SInt(0));
                }
                if (_v[i].Get() > 0)
                {
                    topChunk = i;
                }

                if (i < targetVal._v.Count && targetVal._v[i].Get() > 0)
                {
                    targetTopChunk = i;
                }
            }
            if (targetTopChunk - topChunk > 1) return 0;

            float numerator = 0f;
            float denominator = 0f;

            // Example: [0, 3] against [0, 0, 1] is one chunk behind, so the result is (3 × 10000 +
            // 0) / ((1 × 10000 + 0) × 10000) = 0.0003.
            if (targetTopChunk > 0)
            {
                denominator += (float)targetVal._v[targetTopChunk].Get() * 10000 + targetVal._v[targetTopChunk - 1].Get();
            }
            else
            {
                denominator += targetVal._v[targetTopChunk].Get();
            }

            if (topChunk > 0)
            {
                numerator += (float)_v[topChunk].Get() * 10000 + _v[topChunk - 1].Get();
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
                numerator += _v[topChunk].Get();
            }

            return numerator / denominator;
        }

        /// <summary>
        /// Returns a copy, so the caller can change it without touching this value.
        /// </summary>
        public IVal Get()
        {
            return new IVal(this);
        }

        /// <summary>
        /// Strict greater-than. Non-zero chunks beyond val's length return true at once. Otherwise
        /// chunks are compared from index 0 upward, and each difference overwrites the answer, so
        /// the highest differing chunk decides and equal values give false. Example: [5, 2] against
        /// [9, 1] is false at index 0, then true at index 1.
        /// </summary>
        public bool BiggerThan(IVal val)
        {
            bool isBigger = false;

            //如果当前值超出传入值长度的高位中有非零部分则直接返回true
            if (_v.Count > val._v.Count)
            {
                for (int i = val._v.Count; i < _v.Count; i++)
                {
                    if (_v[i].Get() > 0) return true;
                }
            }

            for (int i = 0; i < val._v.Count; i++)
            {
                // Pads this list with zero chunks up to val's length, which changes its Count.
                if (_v.Count == i)
                {
                    _v.Add(new SInt(0));
                }
                if (_v[i].Get() > val._v[i].Get()) isBigger = true;
                else if (_v[i].Get() < val._v[i].Get()) isBigger = false;
            }
            return isBigger;
        }

        /// <summary>
        /// True when no chunk is positive, and for an empty list.
        /// </summary>
        public bool IsZero()
        {
            bool result = true;
            for (int i = 0; i < _v.Count; i++)
            {
                if (_v[i].Get() > 0)
                    result = false;
            }
            return result;
        }

        /// <summary>
        /// For non-English text, each positive chunk, highest first, is followed by the localized
        /// text for key Eval plus its index; from index 18 on, the key is Eval18. Index 0 has no
        /// unit and zero chunks are skipped. Example: [5, 0, 3] gives "3" + text for Eval2 + "5".
        /// </summary>
        public override string ToString()
        {
            if (DataMgr.instance.isEnglish)
                return ToCommaString();

            sb.Length = 0;
            for (int i = _v.Count - 1; i >= 0; i--)
            {
                int val = _v[i].Get();
                if (val > 0)
                {
                    sb.Append(val);
                    if (i > 0)
                    {
                        sb2.Length = 0;
                        sb2.Append("Eval");
                        if (i < 18)
                        {
                            sb2.Append(i);
                        }
                        else
                        {
                            sb2.Append("18");
                        }
                        sb.Append(DataMgr.instance.GetLocalText(sb2.ToString()));
                    }
                }
            }

            if (sb.Length == 0)
            {
                sb.Append("0");
            }

            return sb.ToString();
        }

        /// <summary>
        /// The first positive chunk from the top is written unpadded and every later one as four
        /// digits. Commas then go every three digits from the right, as in the fixed-size version.
        /// </summary>
        public string ToCommaString()
        {
            sb.Length = 0;
            for (int i = _v.Count - 1; i >= 0; i--)
            {
                int val = _v[i].Get();
                if (sb.Length > 0)
                {
                    sb.Append(val.ToString("D4"));
                }
                else if (val > 0)
                {
                    sb.Append(val.ToString());
                }
            }

            if (sb.Length == 0)
            {
                sb.Append("0");
            }

            string result = sb.ToString();
            int commaNum = 3;
            int _num = 0;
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

        /// <summary>
        /// Gives the plain decimal digits without separators: [5, 12] gives "120005", and zero
        /// gives "0".
        /// </summary>
        public string ToNumberString()
        {
            sb.Length = 0;
            for (int i = _v.Count - 1; i >= 0; i--)
            {
                int val = _v[i].Get();
                if (sb.Length > 0)
                {
                    sb.Append(val.ToString("D4"));
                }
                else if (val > 0)
                {
                    sb.Append(val);
                }
            }

            if (sb.Length == 0)
            {
                sb.Append("0");
            }

            return sb.ToString();
        }
    }
}
