/*
 * Carries a stage's result back up the chain: status, message, and how many elements were covered,
 * which Bulker and Persister remove.
 */
using System;

namespace Fenvivia.Common.Analytics.Pipe.Base
{
	public class DataProcessedEventArgs : EventArgs
	{
		public DataProcessedEventArgs(string message, AnalyticsStatusCode statusCode){
			Message = message;
			StatusCode = statusCode;
		}

		public DataProcessedEventArgs(){
		}

		public string Message { get; set; }
		public AnalyticsStatusCode StatusCode { get; set; }
		public int ElementsProcessed { get; set; }

	}
}
