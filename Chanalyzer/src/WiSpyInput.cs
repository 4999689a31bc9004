/*
 * Declares the callback that receives a time-stamped amplitude sweep together with its scan
 * frequency bounds.
 */
namespace Chanalyzer
{
	using System;

	public delegate void SpectrumScanDelegate(DateTime timeStamp, sbyte[] amplitude, int minScanFrequency, int maxScanFrequency);
}
