/*
 * Collects values for prefix-style switches. IsSwitch accepts any argument that begins with one of
 * the switches, ignoring case. Each successful Process call appends the text after the switch to
 * one list, so repeated switches gather values in call order.
 */
using System;
using System.Collections;
using System.Diagnostics;

namespace Daldevel.Utils.CommandLine
{
    public class ValueCommandLineOption : BaseCommandLineOption
    {
        private ArrayList fValueList = new ArrayList();
        
        public ValueCommandLineOption(string aSwitch)
            : base(aSwitch)
        {
        }

        public ValueCommandLineOption(string[] aSwitchs)
            : base(aSwitchs)
        {
        }

        public override bool IsSwitch(string aSwitch)
        {
            foreach (string lSwitch in Switchs)
            {
                if (aSwitch.StartsWith(lSwitch, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }
       
        /// <summary>
        /// As in IsSwitch, the switch matches ignoring case.
        /// </summary>
        public override bool Process(string aParam)
        {
            if (aParam == null) return false;

            string lValue = null;

            for (int i = 0; i < Switchs.Length; i++)
            {
                string lSwitch = Switchs[i];
                // Switches are tried in array order and the first prefix match wins; for
                // "/F:a.txt" with switch "/f:" the stored value is "a.txt".
                if (aParam.StartsWith(lSwitch, StringComparison.InvariantCultureIgnoreCase))
                {
                    lValue = aParam.Substring(lSwitch.Length);

                    if (lValue != null)
                    {
                        fValueList.Add(lValue);
                        break;
                    }
                }
            }

            return (lValue != null);
        }

        public string[] Values
        {
            // Returns a new array on each call, whereas ValueList hands out the stored list
            // itself.
            get { return (string[])fValueList.ToArray(typeof(string)); }
        }

        public ArrayList ValueList
        {
            get { return fValueList; }
        }
    }
}
