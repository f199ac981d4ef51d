// Stand-in for Unity Analytics: no service is reached; an event is printed with its values.
using System;
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            List<string> _values = new List<string>();
            foreach (KeyValuePair<string, object> _pair in eventData) _values.Add(_pair.Key + "=" + _pair.Value);
            Console.WriteLine("Analytics: " + customEventName + " " + string.Join(", ", _values));
            return AnalyticsResult.Ok;
        }
    }
}
