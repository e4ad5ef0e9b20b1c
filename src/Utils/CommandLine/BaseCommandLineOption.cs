/*
 * Base for command-line options. Each option holds one or more switch strings, which IsSwitch
 * matches ignoring case, and a subclass implements Process to handle the option's parameter.
 * Switch returns the first string as the primary name.
 */
using System;

namespace Daldevel.Utils.CommandLine
{

	public abstract class BaseCommandLineOption
	{
		private string[] fSwitchs = new string[] { "" };

		protected BaseCommandLineOption(string aSwitch)
		{
			this.fSwitchs = new string[] { aSwitch };
		}

		protected BaseCommandLineOption(string[] aSwitchs)
		{
			// The array is stored as given; a null array makes Switch return null and makes
			// IsSwitch throw in its foreach.
			this.fSwitchs = aSwitchs;
		}

		public virtual bool IsSwitch(string aSwitch)
		{
			foreach (string lSwitch in this.fSwitchs)
			{
				if (lSwitch.Equals(aSwitch, StringComparison.InvariantCultureIgnoreCase)) return true;
			}

			return false;
		}

		public string[] Switchs
		{
			get { return this.fSwitchs; }
		}

		public string Switch
		{
			get
			{
				if (this.fSwitchs == null || this.fSwitchs.Length == 0) return null;
				return this.fSwitchs[0];
			}
		}

		public abstract bool Process(string aParam);
	}
}
