/*
 * Plain-int working copy of IVal's growable base-10000 chunk list, lowest chunk at index 0, used
 * by IVal's Div and Mul. Add carries along the list and grows it. Sub borrows once per chunk and
 * clamps a negative result to zero. IsSame and BiggerThan compare lists of different lengths by
 * padding this one with zeros.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace DataType
{
    [Serializable]
    public class YVal
    {
        //可变列表
        public List<int> _v;
        /// <summary>
        /// Takes each chunk value out of the IVal wrappers in order.
        /// </summary>
        public YVal(IVal val)
        {
            _v = new List<int>();
            for (int i = 0; i < val._v.Count; i++)
            {
                _v.Add(val._v[i].Get());
            }
        }

        /// <summary>
        /// Regroups val.ToString() every four digits from the right: 12345678 becomes [5678, 1234].
        /// </summary>
        public YVal(int val)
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
            _v = new List<int>();
            for (int i = valList.Length - 1; i >= 0; i--)
            {
                _v.Add(Convert.ToInt32(valList[i]));
            }
        }

        public void Set(int val)
        {
            YVal target = new YVal(val);
            _v = new List<int>(target._v);
        }

        /// <summary>
        /// Copies val's chunk values into a new list, so later changes to either do not reach the
        /// other.
        /// </summary>
        public void Set(YVal val)
        {
            _v = new List<int>(val._v);
        }

        //加法运算
        public void Add(YVal val)
        {
            int carry = 0;
            for (int i = 0; i < val._v.Count || (i < _v.Count && _v[i] >= 10000); i++)
            {
                if (_v.Count == i)
                {
                    _v.Add(0);
                }
                _v[i] += i < val._v.Count ? val._v[i] : 0;
                if (_v[i] >= 10000)
                {
                    carry = _v[i] / 10000;
                    if (_v.Count == i + 1)
                    {
                        _v.Add(0);
                    }
                    _v[i + 1] += carry;
                    _v[i] -= carry * 10000;
                }
            }
        }

        //减法运算
        public void Sub(YVal val)
        {
            for (int i = 0; i < val._v.Count; i++)
            {
                if (_v.Count == i)
                {
                    _v.Add(0);
                }
                _v[i] -= val._v[i];
            }

            for (int i = 0; i < _v.Count; i++)
            {
                if (_v[i] < 0 && _v.Count > i + 1)
                {
                    _v[i] += 10000;
                    _v[i + 1]--;
                }
            }

            bool isEmpty = false;
            for (int i = 0; i < _v.Count; i++)
            {
                if (_v[i] < 0)
                {
                    isEmpty = true;
                }
            }

            if (isEmpty)
            {
                for (int i = 0; i < _v.Count; i++)
                {
                    _v[i] = 0;
                }
            }
        }
        /// <summary>
        /// True when no chunk is positive, and for an empty list.
        /// </summary>
        public bool IsZero()
        {
            bool result = true;
            for (int i = 0; i < _v.Count; i++)
            {
                if (_v[i] > 0) result = false;
            }
            return result;
        }

        /// <summary>
        /// Non-zero chunks beyond val's length make the values differ. After that, each chunk up to
        /// val's length must match, padding this list with zeros.
        /// </summary>
        public bool IsSame(YVal val)
        {
            for (int i = val._v.Count; i < _v.Count; i++)
            {
                if (_v[i] > 0) return false;
            }

            for (int i = 0; i < val._v.Count; i++)
            {
                if (_v.Count == i)
                {
                    _v.Add(0);
                }
                if (_v[i] != val._v[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Strict greater-than. Any non-zero chunk past val's length returns true. Otherwise the
        /// highest differing chunk decides, because each comparison from index 0 upward overwrites
        /// the answer.
        /// </summary>
        public bool BiggerThan(YVal val)
        {
            bool isBigger = false;

            for (int i = val._v.Count; i < _v.Count; i++)
            {
                if (_v[i] > 0) return true;
            }

            for (int i = 0; i < val._v.Count; i++)
            {
                if (_v.Count == i)
                {
                    _v.Add(0);
                }
                if (_v[i] > val._v[i]) isBigger = true;
                else if (_v[i] < val._v[i]) isBigger = false;
            }
            return isBigger;
        }
    }
}
