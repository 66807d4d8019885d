/*
 * Drops activities flagged SendOnlyChanged whose serialized ActivityData equals the last value
 * recorded under the same name, and forwards everything else.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Fenvivia.Common.Analytics.Pipe.Base;

namespace Fenvivia.Common.Analytics.Pipe
{
	public class ChangeFilter : AbstractMiddleWare<Activity, Activity>
	{
		private readonly Dictionary<string, string> _alreadyForwarded;

		public ChangeFilter(IReceiver<Activity> nextReceiver) : base(nextReceiver)
		{
			_alreadyForwarded = new Dictionary<string, string>();
		}

		public override void Receive(Activity act)
		{
			if (act.SendOnlyChanged && WasAlreadyForwarded(act))
			{
				return;
			}
			Forward(act);
		}

		private bool WasAlreadyForwarded(Activity toCheck)
		{
			var actName = toCheck.Name;
			// Compared as JSON text, so two data objects count as equal exactly when they
			// serialize identically.
			var act = JsonConvert.SerializeObject(toCheck.ActivityData);
			
			if (_alreadyForwarded.TryGetValue(actName, out var fromDic) && string.Equals(act, fromDic))
			{
				return true;
			}

			// Records only activities flagged SendOnlyChanged, because the check above
			// short-circuits; TrackAlways activities never update the record.
			_alreadyForwarded[actName] = act;
			return false;
		}
	}
}
