/*
 * Tracks whether a switch appeared: Process ignores its parameter, sets the flag and reports
 * success, and Found reads the flag or resets it before another pass.
 */
namespace Daldevel.Utils.CommandLine
{
    public class BoolCommandLineOption : BaseCommandLineOption
    {
        private bool fFound = false;

        public BoolCommandLineOption(string aSwitch)
            : base(aSwitch)
        {
        }

        public BoolCommandLineOption(string[] aSwitchs)
            : base(aSwitchs)
        {
        }

        public override bool Process(string aParam)
        {
            fFound = true;
            return true;
        }

        public bool Found
        {
            get { return fFound; }
            set { fFound = value; }
        }
    }
}
