using System.ComponentModel;
using System.Diagnostics;
using System.Threading;

namespace UIP.Util
{
	/// <summary>
	/// Class to provide a High Performance Timer.
	/// </summary>
	public class HiPerfTimer
	{
		/// <summary>
		/// The performance counter, read through Stopwatch: on Windows that is the Win32
		/// QueryPerformanceCounter, and it also works where Kernel32 does not exist.
		/// </summary>
		/// <param name="lpPerformanceCount">Returns the performance counter value </param>
		/// <returns>Always true</returns>
		private static bool QueryPerformanceCounter(out long lpPerformanceCount)
		{
			lpPerformanceCount = Stopwatch.GetTimestamp();
			return true;
		}

		/// <summary>
		///  The performance counter's frequency (Win32 QueryPerformanceFrequency on Windows).
		/// </summary>
		/// <param name="lpFrequency">Returns the performance frequency value</param>
		/// <returns>Always true</returns>
		private static bool QueryPerformanceFrequency(out long lpFrequency)
		{
			lpFrequency = Stopwatch.Frequency;
			return true;
		}

		private long _StartTime; // Time at the start of the timer.
		private long _ExpiryTime; // Expiry Time of the timer.
		private long _Frequency; // Frequency value to be used for computing the timer length.

		private bool _TimerSet = false; // status indicating wether the timer has been configured.

		/// <summary>
		/// Constructor
		/// </summary>
		public HiPerfTimer()
		{
			_StartTime = 0;
			// Throws when the frequency cannot be read, so every constructed instance has a
			// frequency.
			if (!QueryPerformanceFrequency(out _Frequency))
			{
				throw new Win32Exception();
			}
		}

		/// <summary>
		/// Start a 0 length timer.
		/// Basically get the current value of the performance counter
		/// </summary>
		public void Start()
		{
			// This overload leaves _ExpiryTime unchanged, so IsExpired compares against the expiry
			// left by an earlier Start(int), or zero.
			Thread.Sleep(0);
			QueryPerformanceCounter(out _StartTime);
			_TimerSet = true;
		}

		/// <summary>
		///  Stops the Timer
		/// </summary>
		public void Stop()
		{
			_TimerSet = false;
		}
		/// <summary>
		/// Start a timer of a given length
		/// </summary>
		/// <param name="milliSeconds">Number of milliseconds for which the timer should run.</param>
		public void Start(int milliSeconds)
		{
			QueryPerformanceCounter(out _StartTime);
			// Converts milliseconds to counter ticks. For example, a frequency of 10,000,000 Hz
			// and 250 ms give 10,000,000 * 250 / 1000 = 2,500,000 ticks. Multiplying before
			// dividing keeps precision for short intervals.
			_ExpiryTime = _StartTime + (_Frequency * milliSeconds / 1000);
			_TimerSet = true;
		}

		/// <summary>
		/// Check whether the timer has expired or not.
		/// </summary>
		public bool IsExpired
		{
			get
			{
				// A timer that was never started, or was stopped, reports expired.
				if (!_TimerSet)
				{
					return true;
				}
				long lPerformanceCount;
				QueryPerformanceCounter(out lPerformanceCount);

				if (_ExpiryTime <= lPerformanceCount)
				{
					return true;
				}
				return false;
			}
		}
	}
}
