/*
 * Carries an OpStatus and optional text back from handlers; ToString gives "Status - text", for
 * example "OpSucceeded - " when the text is null.
 */
using System;

namespace Rentevia.UI.WPF.CommandLine
{
	class ParsingResult
	{
		public ParsingResult(OpStatus opStatus)
		{
			OpStatus = opStatus;
		}

		public ParsingResult(OpStatus opStatus, String resultText)
		{
			OpStatus = opStatus;
			ResultText = resultText;
		}

		public OpStatus OpStatus { get; set; }
		public String ResultText { get; set; }

		public override string ToString()
		{
			return String.Format("{0} - {1}", Enum.GetName(typeof(OpStatus), OpStatus), ResultText);
		}
	}
}
