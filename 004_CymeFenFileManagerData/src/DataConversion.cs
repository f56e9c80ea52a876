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

	/// <summary>
	/// A conversion step on the file manager tables, which reports its progress and the data it
	/// could not convert.
	/// </summary>
	public abstract class DataConversion
	{
		public delegate void ConversionStatusUpdateHandler(object sender, ConversionStatusUpdateEventArgs e);

		public delegate void ConversionWarningHandler(object sender, ConversionWarningEventArgs e);

		/// <summary>
		/// Occurs when the conversion makes progress.
		/// </summary>
		public event ConversionStatusUpdateHandler OnStatusChanged;

		/// <summary>
		/// Occurs when data cannot be converted or a step fails.
		/// </summary>
		public event ConversionWarningHandler OnConvertWarning;

		protected readonly string _connectionString;

		protected DataConversion(string connectionString)
		{
			_connectionString = connectionString;
		}

		protected void statusChanged(int percentComplete, string message)
		{
			if (OnStatusChanged != null)
				OnStatusChanged(this, new ConversionStatusUpdateEventArgs(percentComplete, message));
		}

		protected void warning(string message)
		{
			if (OnConvertWarning != null)
				OnConvertWarning(this, new ConversionWarningEventArgs(message));
		}
	}
}
