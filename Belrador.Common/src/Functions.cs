using System;

namespace Belrador.Common
{
    /// <summary>
    /// Small helpers shared by every part; always called fully qualified
    /// (Belrador.Common.Functions.X.Y).
    /// </summary>
    public static class Functions
    {
        #region Information

        public static class Information
        {
            /// <summary>
            /// Guard for view models that read their items from an interface type: returns true
            /// for an interface and throws ArgumentException for null or any other type, so a
            /// wrong type fails in the constructor that calls it.
            /// </summary>
            public static bool IsTypeInterface(Type type)
            {
                if (type == null || !type.IsInterface)
                    throw new ArgumentException($"{type?.FullName ?? "null"} is not an interface type.", nameof(type));

                return true;
            }
        }

        #endregion Information

        #region Formats

        public static class Formats
        {
            public static class DateTimes
            {
                /// <summary>
                /// Step status text for a timed step counted in minutes: "message: actual of setpoint min".
                /// </summary>
                public static class Minutes
                {
                    public static string Format(string message, TimeSpan actual, TimeSpan setpoint)
                    {
                        return Format(message, actual.TotalMinutes, setpoint.TotalMinutes);
                    }

                    public static string Format(string message, double actual, double setpoint)
                    {
                        return $"{message}: {actual:0.0} of {setpoint:0.0} min";
                    }
                }

                /// <summary>
                /// Step status text for a timed step counted in seconds: "message: actual of setpoint sec".
                /// </summary>
                public static class Seconds
                {
                    public static string Format(string message, TimeSpan actual, TimeSpan setpoint)
                    {
                        return Format(message, actual.TotalSeconds, setpoint.TotalSeconds);
                    }

                    public static string Format(string message, double actual, double setpoint)
                    {
                        return $"{message}: {actual:0} of {setpoint:0} sec";
                    }
                }
            }

            public static class Status
            {
                /// <summary>
                /// Step status text while a zone heats or cools toward its setpoint.
                /// </summary>
                public static class Temperatures
                {
                    public static string Format(string message, double actual, double setpoint)
                    {
                        return $"{message}: {actual:0.0} °C, setpoint {setpoint:0.0} °C";
                    }
                }
            }
        }

        #endregion Formats
    }
}
