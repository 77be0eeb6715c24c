/*
 * Pseudo-random generator kept in a ring of 55 integers at indices 1–55. The constructor fills and
 * mixes the ring from a seed. Each Sample replaces one entry with its difference from an entry 31
 * slots ahead, wrapped into the non-negative range. Every public method scales that Sample value.
 */
using System;
using System.Runtime.InteropServices;

namespace JALNOTIX.Core {

    [Serializable]
    [ComVisible(true)]
    public class KnuthRandom
    {
        #region Fields
        private const int Mbig = int.MaxValue;
        private const int Mseed = 161803398;
        /// <summary>
        /// Slot 0 is never written or read; slots 1–55 hold state.
        /// </summary>
        private readonly int[] _seedArray = new int[56];
        private int _inext;
        private int _inextp;
        #endregion
        #region Initialization

        public KnuthRandom() : this(Environment.TickCount) { }

        public KnuthRandom(int seed)
        {
            int num;
            int num2;

            // Math.Abs(int.MinValue) throws OverflowException, so that seed is treated as
            // int.MinValue + 1.
            if(seed == int.MinValue)
            {
                num2 = Mseed - Math.Abs(int.MinValue + 1);
            }
            else
            {
                num2 = Mseed - Math.Abs(seed);
            }

            _seedArray[55] = num2;
            int num3 = 1;

            // 21 and 55 share no factor, so 21*i % 55 for i = 1..54 hits each slot 1..54 once in
            // scattered order (i=1→21, i=2→42, i=3→8); slot 55 was set above.
            for(int i = 1; i < 55; i++)
            {
                num = (21 * i) % 55;
                _seedArray[num] = num3;
                num3 = num2 - num3;

                if(num3 < 0)
                {
                    num3 += int.MaxValue;
                }

                num2 = _seedArray[num];
            }
            // Four mixing passes subtract the entry 31 slots ahead of each slot, wrapping
            // negatives by adding int.MaxValue.
            for(int j = 1; j < 5; j++)
            {
                for(int k = 1; k < 56; k++)
                {
                    _seedArray[k] -= _seedArray[1 + ((k + 30) % 55)];

                    if(_seedArray[k] < 0)
                    {
                        _seedArray[k] += int.MaxValue;
                    }
                }
            }

            // Sample increments both indices before use, so the first call pairs slots 1 and 32.
            _inext = 0;
            _inextp = 31;
        }
        #endregion
        #region Methods
        protected virtual double Sample()
        {
            int num;
            _inext++;
            if(_inext >= 56)
            {
                _inext = 1;
            }

            _inextp++;
            if(_inextp >= 56)
            {
                _inextp = 1;
            }

            // A negative difference is moved up by int.MaxValue so the stored value stays
            // non-negative.
            num = _seedArray[_inext] - _seedArray[_inextp];
            if(num < 0)
            {
                num += int.MaxValue;
            }

            _seedArray[_inext] = num;

            return ((double)num) * 4.6566128752457969E-10;
        }

        public virtual int Next()
        {
            return (int)(Sample() * 2147483647.0);
        }

        public virtual int Next(int maxValue)
        {
            if(maxValue < 0)
            {
                throw new ArgumentOutOfRangeException("maxValue", "Max value is less than min value.");
            }

            return (int)(Sample() * maxValue);
        }

        public virtual int Next(int minValue, int maxValue)
        {
            if(minValue > maxValue)
            {
                throw new ArgumentOutOfRangeException("minValue", minValue, "Min value is greater than max value.");
            }
            // The uint cast keeps ranges wider than int: min = int.MinValue, max = int.MaxValue
            // wraps to 4294967295.
            uint num = (uint)(maxValue - minValue);

            // Covers empty and one-value ranges: Next(5, 6) and Next(5, 5) both return 5.
            if(num <= 1)
            {
                return minValue;
            }

            return ((int)((ulong)(Sample() * ((double)num)))) + minValue;
        }

        public virtual void NextBytes(byte[] buffer)
        {
            if(buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            for(int i = 0; i < buffer.Length; i++)
            {
                // Each byte is Sample scaled by 256 and truncated.
                buffer[i] = (byte)(Sample() * 256.0);
            }
        }

        public virtual double NextDouble()
        {
            return Sample();
        }
        #endregion
    }
}
