/*
 * Wraps one ActivityData with its capture time, a snapshot of the shared static user data, and a
 * flag saying whether it should be sent only when its data changed, then hands it to the shared
 * static EntryPoint. TrackChange and TrackAlways both go through Track, which logs the activity,
 * builds it and passes it on. Exceptions from building or handing over are logged rather than
 * thrown. JSON attributes choose what is serialized, and the SecEncryptedProperty marks tell the
 * pipe's Encryptor which values to encrypt. Equality and hashing combine all five values.
 */
using System;
using Newtonsoft.Json;
using Fenvivia.Common.Analytics.Base;
using Fenvivia.Common.Analytics.Pipe;
using Fenvivia.Common.Logging;

namespace Fenvivia.Common.Analytics
{
	public sealed class Activity
	{
		[JsonProperty("activityName")]
		public string Name => ActivityData.Name;

		[JsonIgnore]
		public DateTime TimeStamp { get; private set; }

		[JsonProperty("timeStamp")]
		// ReSharper disable once UnusedMember.Local
		public int UnixTimeStamp
		{
			get => CommonUtils.DateTimeToUnixTimestamp(TimeStamp);
			private set => TimeStamp = CommonUtils.UnixTimeStampToDateTime(value);
		}

		[JsonIgnore]
		public bool SendOnlyChanged { get; private set; }

		[SecEncryptedProperty]
		[JsonProperty("userData")]
		public UserData UserData { get; private set; }

		[SecEncryptedProperty]
		[JsonProperty("activityData")]
		public ActivityData ActivityData { get; private set; }
		
		[JsonIgnore]
		public static EntryPoint EntryPoint { get; set; }

		[JsonIgnore]
		public static UserData StaticUserData { get; set; }

		public Activity(ActivityData data, bool sendOnlyChanged)
		{
			// Local time, taken once when the activity is created rather than when it is sent.
			TimeStamp = DateTime.Now;
			SendOnlyChanged = sendOnlyChanged;
			// Takes StaticUserData's Copy() result at creation; if no static user data is set,
			// UserData stays null.
			UserData = StaticUserData?.Copy();
			ActivityData = data;
		}

		public static void TrackChange(ActivityData data)
		{
			Track(data, true);
		}

		public static void TrackAlways(ActivityData data)
		{
			Track(data, false);
		}

		private static void Track(ActivityData data, bool sendOnlyChange)
		{
			Log.Activity.InfoWithData($"Name: {data.Name} | TrackAlways: {!sendOnlyChange}", data);
			try
			{
				var activity = new Activity(data, sendOnlyChange);
				// When no EntryPoint is set, the activity is built and then silently dropped.
				EntryPoint?.Track(activity);
			}
			catch (Exception e)
			{
				Log.Analytics.Error("Error while creating activity or handing it over to EntryPoint");
				Log.Analytics.Error(e);
			}
		}

		private bool Equals(Activity other)
		{
			// TimeStamp is part of equality, so two activities with identical data created at
			// different moments are not equal.
			return string.Equals(Name, other.Name) && TimeStamp.Equals(other.TimeStamp) && SendOnlyChanged == other.SendOnlyChanged && Equals(UserData, other.UserData) && Equals(ActivityData, other.ActivityData);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			return obj is Activity && Equals((Activity) obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Each step multiplies the running hash by 397 and XORs in the next value;
				// unchecked lets the product wrap instead of throwing, and null members contribute
				// 0.
				var hashCode = (Name?.GetHashCode() ?? 0);
				hashCode = (hashCode * 397) ^ TimeStamp.GetHashCode();
				hashCode = (hashCode * 397) ^ SendOnlyChanged.GetHashCode();
				hashCode = (hashCode * 397) ^ (UserData?.GetHashCode() ?? 0);
				hashCode = (hashCode * 397) ^ (ActivityData?.GetHashCode() ?? 0);
				return hashCode;
			}
		}

		public override string ToString()
		{
			return $"{Name} - {TimeStamp}";
		}
	}
}
