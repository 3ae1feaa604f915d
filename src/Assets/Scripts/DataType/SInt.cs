/*
 * Serializable wrapper around one int that is read and changed only through its methods. The copy
 * constructor takes the other instance's current value, so the two change independently after
 * that.
 */
using System;

namespace DataType
{
    [Serializable]
    public class SInt
    {
        int val;

        public SInt(int val)
        {
            this.val = val;
        }

        public SInt(SInt val)
        {
            this.val = val.Get();
        }

        public int Get()
        {
            return val;
        }

        public void Set(int val)
        {
            this.val = val;
        }

        /// <summary>
        /// Uses plain +=, so in the default unchecked context int.MaxValue + 1 wraps to
        /// int.MinValue; Sub wraps the same way.
        /// </summary>
        public void Add(int val)
        {
            this.val += val;
        }

        public void Sub(int val)
        {
            this.val -= val;
        }

        public override string ToString()
        {
            return val.ToString();
        }
    }
}
