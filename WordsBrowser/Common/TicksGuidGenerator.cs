/*
 * Creates long ids by adding the current DateTime ticks to a number read from the first 8 bytes of
 * a new Guid. While that number is at or above the bound (10000000000000 by default), it is
 * divided by 10. For example, 123456789012345678 shrinks to 1234567890123.
 */
using System;

namespace WordsBrowser.Common
{
    /// <summary>
    /// означает,что в текущей машины будет работать только один генератор
    /// </summary>
	public class TicksGuidGenerator : IIdGenerator<long>
	{
		/// <summary>
		/// верхняя граница идентификатора - 0-9999999999999
		/// </summary>
		private readonly long _upGuidBound;

		public TicksGuidGenerator() : this(10000000000000) { }
		public TicksGuidGenerator(long upGuidBound)
		{
			this._upGuidBound = upGuidBound;
		}
		public long Next()
		{
			return System.DateTime.Now.Ticks + this.GetLongFromGuid();
		}
		private long GetLongFromGuid()
		{
			var bytes = System.Guid.NewGuid().ToByteArray();
			var convertingBytes = new byte[8];
			Array.Copy(bytes, 0, convertingBytes, 0, 8);
			var number = System.BitConverter.ToInt64(convertingBytes, 0);
			while (number >= _upGuidBound)
			{
				number = (long)Math.Floor((double)(number / 10));
			}
			return number;
		}
	}
}
