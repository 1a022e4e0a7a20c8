using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace vSign
{
    /// <summary>
    /// Arguments class
    /// </summary>
    public class Arguments
    {
        // Variables
        private StringDictionary _Parameters;

        public StringDictionary Parameters { get { return _Parameters; } }
        #region Constructor

        /// <summary>
        /// Constructor. 
        /// </summary>
        public Arguments(string[] Args)
        {
            _Parameters = new StringDictionary();

            // Splits on a leading "-", "--" or "/" and on "=" or ":". With a count of 3, anything
            // after the second separator stays in the value. For example, /param3:"Test-:-work"
            // keeps Test-:-work whole.
            Regex Splitter = new Regex(@"^-{1,2}|^/|=|:",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

            // Strips at most one optional quote from each end of a value.
            Regex Remover = new Regex(@"^['""]?(.*?)['""]?$",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

            string Parameter = null;
            string[] Parts;

            // Valid parameters forms:
            // {-,/,--}param{ ,=,:}((",')value(",'))
            // Examples: -param1 value1 --param2 /param3:"Test-:-work" /param4=happy -param5 '--=nice=--'
            foreach (string Txt in Args)
            {
                // Get parts
                Parts = Splitter.Split(Txt, 3);

                // One part is a bare value, bound to a pending parameter or otherwise dropped. Two
                // parts is "-name", where Parts[0] is the empty text before the prefix. Three
                // parts is a name with an inline value. A bare value containing ":" or "=", such
                // as C:\dir, also splits and is read as a parameter.
                switch (Parts.Length)
                {
                    // Find parameter (always has parameter, or is value)
                    case 1:
                        if (Parameter != null)
                        {
                            // The first occurrence of a name wins, and later duplicates are
                            // ignored. StringDictionary keys are case-insensitive, so -File and
                            // -file collide.
                            if (!_Parameters.ContainsKey(Parameter))
                            {
                                Parts[0] = Remover.Replace(Parts[0], "$1");
                                _Parameters.Add(Parameter, Parts[0]);
                            }
                            Parameter = null;
                        }
                        break;
                    // Found just a parameter
                    case 2:
                        // Previous parameter without value, so add it
                        if (Parameter != null)
                        {
                            if (!_Parameters.ContainsKey(Parameter))
                                _Parameters.Add(Parameter, "true");
                        }
                        // This name stays pending until the next argument supplies its value or
                        // starts another switch.
                        Parameter = Parts[1];
                        break;
                    // Found parameter and value
                    case 3:
                        // Previous parameter without value, so add it
                        if (Parameter != null)
                        {
                            if (!_Parameters.ContainsKey(Parameter)) 
                                _Parameters.Add(Parameter, "true");
                        }

                        Parameter = Parts[1];

                        // Remove possible enclosing characters (",')
                        if (!_Parameters.ContainsKey(Parameter))
                        {
                            Parts[2] = Remover.Replace(Parts[2], "$1");
                            _Parameters.Add(Parameter, Parts[2]);
                        }

                        Parameter = null;
                        break;
                }
            }
            // In case a parameter is still waiting
            if (Parameter != null)
            {
                if (!_Parameters.ContainsKey(Parameter)) 
                    _Parameters.Add(Parameter, "true");
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Retrieve a parameter value if it exists 
        /// </summary>
        /// <param name="Param">Parameter name (Retrieve by param[string name])</param>
        public string this[string Param]
        {
            get
            {
                // Returns null for a name that was never given.
                return (_Parameters[Param]);
            }
        }

        #endregion
    }
}
