/*
 * Event data carrying a list of conversion jobs, together with a flag that says whether the list
 * has entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rentevia.UserInterface
{
	public class ImportEventArgs : EventArgs
	{
		public List<Core.IImporter.IConversionJob> ConversionJobs { get; set; }

        /// <summary>
        /// True for any non-empty list, regardless of what the jobs contain.
        /// </summary>
        public bool PretectedJobsAvailable { get { return ConversionJobs.Any(); } }

		public ImportEventArgs()
		{
			ConversionJobs = new List<Core.IImporter.IConversionJob>();
		}

		public ImportEventArgs(List<Core.IImporter.IConversionJob> conversionJobs)
		{
			// Stores the given list as is.
			ConversionJobs = conversionJobs;
		}
	}
}
