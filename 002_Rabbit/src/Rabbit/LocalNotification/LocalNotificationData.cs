/*
 * Immutable notification payload built through the nested Builder. Callers start with Create,
 * chain optional Set calls for the Android channel, priority and request code and the iOS badge,
 * then call Build with the required fire seconds, title, text and ticker. Optional values that are
 * never set stay null or 0.
 */
using UnityEngine;

namespace Rabbit.LocalNotification
{
    public class LocalNotificationData
    {
        public string Ticker { get; private set; }
        public string ContentTitle { get; private set; }
        public string ContentText { get; private set; }
        public int FireSeconds { get; private set; }
        public string AndroidChannelName { get; private set; }
        public int AndroidPriority { get; private set; }
        public int AndroidRequestCode { get; private set; }
        public int IOSBadgeNumber { get; private set; }

		/// <summary>
		/// Private, so Build is the only way to get an instance; every value is copied from the
		/// builder.
		/// </summary>
		private LocalNotificationData(Builder builder)
		{
			this.Ticker = builder.Ticker;
			this.ContentTitle = builder.ContentTitle;
			this.ContentText = builder.ContentText;
			this.FireSeconds = builder.FireSeconds;
			this.AndroidChannelName = builder.AndroidChannelName;
			this.AndroidPriority = builder.AndroidPriority;
			this.AndroidRequestCode = builder.AndroidRequestCode;
			this.IOSBadgeNumber = builder.IOSBadgeNumber;
		}

		/// <summary>
		/// Multi-line text meant for logs; the editor back end prints it when a timer fires.
		/// </summary>
		public override string ToString()
		{
			return $"\n" +
				$"\t\t\t\tTicker             : {Ticker}\n" +
                $"\t\t\t\tContentTitle       : {ContentTitle}\n" +
                $"\t\t\t\tContentText        : {ContentText}\n" +
                $"\t\t\t\tFireSeconds        : {FireSeconds}\n" +
                $"\t\t\t\tAndroidChannelName : {AndroidChannelName}\n" +
                $"\t\t\t\tAndroidPriority    : {AndroidPriority}\n" +
				$"\t\t\t\tAndroidRequestCode : {AndroidRequestCode}\n" +
                $"\t\t\t\tIOSBadgeNumber     : {IOSBadgeNumber}";
        }

        public class Builder {

            /// <summary>
            /// Private, so instances come only from Create.
            /// </summary>
            private Builder() { }

            public string Ticker { get; private set; }
            public string ContentTitle { get; private set; }
            public string ContentText { get; private set; }
            public int FireSeconds { get; private set; }
            public string AndroidChannelName { get; private set; }
            public int AndroidPriority { get; private set; }
            public int AndroidRequestCode { get; private set; }
            public int IOSBadgeNumber { get; private set; }


            public static Builder Create()
            {
                return new Builder();
            }

            /// <summary>
            /// The required fields are written onto the builder itself before the snapshot. Calling
            /// Build again overwrites them for the next instance, and earlier instances keep their
            /// copies.
            /// </summary>
            public LocalNotificationData Build(int fireSeconds, string contentTitle, string contentText, string ticker)
            {
                FireSeconds = fireSeconds;
                ContentTitle = contentTitle;
                ContentText = contentText;
                Ticker = ticker;
                return new LocalNotificationData(this);
            }

            public Builder SetAndroidChannelName(string androidChannelName)
            {
                AndroidChannelName = androidChannelName;
                return this;
            }

            public Builder SetAndroidPriority(int androidPriority)
            {
                AndroidPriority = androidPriority;
                return this;
            }

            public Builder SetAndroidRequestCode(int androidRequestCode)
            {
                AndroidRequestCode = androidRequestCode;
                return this;
            }

            /// <summary>
            /// The Android back end never reads this value.
            /// </summary>
            public Builder SetIOBadgeNumber(int iOSBadgeNumber)
            {
                IOSBadgeNumber = iOSBadgeNumber;
                return this;
            }
        }
    }
}
