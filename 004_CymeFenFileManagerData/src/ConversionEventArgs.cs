using System;

namespace CymeFen.FileManager.Data
{
	/// <summary>
	/// The progress of a conversion.
	/// </summary>
	public class ConversionStatusUpdateEventArgs : EventArgs
	{
		public ConversionStatusUpdateEventArgs(int percentComplete, string message)
		{
			PercentComplete = percentComplete;
			Message = message;
		}

		/// <summary>
		/// Gets the percent complete.
		/// </summary>
		public int PercentComplete { get; private set; }

		/// <summary>
		/// Gets the status message.
		/// </summary>
		public string Message { get; private set; }
	}

	/// <summary>
	/// A warning about data that could not be converted.
	/// </summary>
	public class ConversionWarningEventArgs : EventArgs
	{
		public ConversionWarningEventArgs(string message)
		{
			Message = message;
		}

		/// <summary>
		/// Gets the warning message.
		/// </summary>
		public string Message { get; private set; }
	}
}
