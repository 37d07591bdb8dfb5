/*
 * Decides whether a parsed exception is allowed, using three serialized lists: exact error class
 * names, exact messages, and substrings of the stack trace. An exception that matches any one list
 * is whitelisted. With all three lists empty, nothing is whitelisted.
 */
using System.Collections.Generic;
using Alsanor.Services.ErrorAnalytics;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class ErrorWhitelistConfig : IConfig
    {
        public List<string> allowedErrorClasses = new List<string>();
        public List<string> allowedErrorMessages = new List<string>();
        public List<string> allowedSubstringsInStacktrace = new List<string>();

        public bool IsErrorWhitelisted(ParsedException exception)
        {
            // The checks run class first, then message, then stack trace, and stop at the first
            // match.
            return IsAllowedErrorClass(exception.errorClass) || IsAllowedErrorMessage(exception.errorMessage) || IsAllowedStackTrace(exception.stackTrace);
        }

        bool IsAllowedErrorClass(string errorClass)
        {
            foreach(var allowedClass in allowedErrorClasses)
            {
                // String == compares ordinally and case-sensitively; a null class never equals a
                // non-null entry.
                if(errorClass == allowedClass)
                {
                    return true;
                }
            }
            return false;
        }
        
        bool IsAllowedErrorMessage(string errorMessage)
        {
            foreach(var msg in allowedErrorMessages)
            {
                if(errorMessage == msg)
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsAllowedStackTrace(string stackTrace)
        {
            foreach(var substring in allowedSubstringsInStacktrace)
            {
                // An empty substring entry matches every stack trace.
                if(stackTrace.Contains(substring))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
