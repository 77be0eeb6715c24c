/*
 * A seeded subtractive pseudo-random generator. The constructor fills a 55-entry table from the
 * seed. Sample advances two indices 31 apart through the table, stores each difference back and
 * scales it to [0, 1). Every public method draws from Sample, so a given seed always yields the
 * same sequence. The state changes on each call without locking.
 */
using System;
using System.Runtime.InteropServices;

namespace JALNOTIX.Core
{
    [ComVisible(true)]
    [Serializable]
    public class KnuthRandom
    {
        private const int Mbig = 2147483647;
        private const int Mseed = 161803398;

        /// <summary>
        /// Entries 1 to 55 hold the state; entry 0 is never read or written.
        /// </summary>
        private readonly int[] _seedArray = new int[56];
        private int _inext;
        private int _inextp;

        public KnuthRandom()
            : this(Environment.TickCount)
        {
        }

        public KnuthRandom(int seed)
        {
            int num2;
            // Math.Abs(int.MinValue) would throw OverflowException, so that seed is handled as
            // int.MaxValue.
            if (seed == int.MinValue)
            {
                num2 = Mseed - Math.Abs(-2147483647);
            }
            else
            {
                num2 = Mseed - Math.Abs(seed);
            }
            this._seedArray[0x37] = num2;
            var num3 = 1;
            for (var i = 1; i < 0x37; i++)
            {
                // 21 and 55 share no factor, so i from 1 to 54 visits each slot from 1 to 54 once,
                // in scattered order; slot 55 holds the seed term.
                var index = (0x15 * i) % 0x37;
                this._seedArray[index] = num3;
                num3 = num2 - num3;
                if (num3 < 0)
                {
                    num3 += 0x7fffffff;
                }
                num2 = this._seedArray[index];
            }
            // Four passes subtract the entry 31 slots ahead (wrapping within 1 to 55), adding
            // int.MaxValue whenever a result goes negative.
            for (var j = 1; j < 5; j++)
            {
                for (var k = 1; k < 0x38; k++)
                {
                    this._seedArray[k] -= this._seedArray[1 + ((k + 30) % 0x37)];
                    if (this._seedArray[k] < 0)
                    {
                        this._seedArray[k] += 0x7fffffff;
                    }
                }
            }
            this._inext = 0;
            this._inextp = 0x1f;
        }

        protected virtual double Sample()
        {
            int num;
            if (++this._inext >= 0x38)
            {
                this._inext = 1;
            }
            if (++this._inextp >= 0x38)
            {
                this._inextp = 1;
            }
            num = this._seedArray[_inext] - this._seedArray[_inextp];

            if (num < 0)
            {
                num += 0x7fffffff;
            }
            this._seedArray[this._inext] = num;
            // The factor is about 1/int.MaxValue, and num stays below int.MaxValue, so the result
            // is below 1.
            return num * 4.6566128752457969E-10;
        }

        public virtual int Next()
        {
            return (int)(Sample() * 2147483647.0);
        }
        public virtual int Next(int maxValue)
        {
            if (maxValue < 0)
            {
                throw new ArgumentOutOfRangeException("maxValue", "Max value is less than min value.");
            }
            return (int)(this.Sample() * maxValue);
        }

        public virtual int Next(int minValue, int maxValue)
        {
            if (minValue > maxValue)
            {
                throw new ArgumentOutOfRangeException("minValue", minValue, "Min value is greater than max value.");
            }
            // The uint span keeps wide ranges, such as -10 to int.MaxValue, from overflowing. A
            // span of 0 or 1 returns minValue without consuming a sample. Next(5, 8) with a sample
            // of 0.5 gives 5 + 1 = 6.
            uint range = (uint)(maxValue - minValue);
            if(range <= 1)
                return minValue;
            return (int)((uint) (Sample() * range) + minValue);
        }

        public virtual void NextBytes(byte[] buffer)
        {
            if(buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            for(int i = 0; i < buffer.Length; i++)
            {
                buffer[i] = (byte)(this.Sample() * 256.0);
            }
        }

        public virtual double NextDouble()
        {
            return this.Sample();
        }
    }
}
