using System;
using System.Collections.Generic;
using System.Text;
using UIP.Client;

namespace UIP.Feature
{
    public class FeatureChangedEventArgs : EventArgs
    {
        public FeatureChangedEventArgs(string featureName, FeatureActionType action)
        {
            Name = featureName;
            Action = action;
        }

        public string Name { get; private set; }

        public FeatureActionType Action { get; private set; }
    }

    /// <summary>
    /// Reads a feature expression (enableIf, visibleIf, includeIf): feature names joined by
    /// &amp;&amp;, ||, ! and parentheses, e.g. "Totalizer &amp;&amp; !Simulation".
    /// </summary>
    public class ExpressionParser
    {
        private readonly List<string> _Tokens = new List<string>();
        private readonly List<string> _FeatureList = new List<string>();

        public ExpressionParser(string expression)
        {
            StringBuilder name = new StringBuilder();
            foreach (char c in expression ?? string.Empty)
            {
                if (char.IsLetterOrDigit(c) || c == '_' || c == '.')
                {
                    name.Append(c);
                    continue;
                }
                AddName(name);
                if (c == '&' || c == '|')
                {
                    // "&&" and "&" (likewise "||" and "|") are one operator.
                    string op = c.ToString() + c;
                    if (_Tokens.Count == 0 || _Tokens[_Tokens.Count - 1] != op)
                    {
                        _Tokens.Add(op);
                    }
                }
                else if (c == '!' || c == '(' || c == ')')
                {
                    _Tokens.Add(c.ToString());
                }
                else if (!char.IsWhiteSpace(c))
                {
                    throw new FormatException("Unexpected '" + c + "' in feature expression: " + expression);
                }
            }
            AddName(name);
        }

        private void AddName(StringBuilder name)
        {
            if (name.Length == 0)
            {
                return;
            }
            string feature = name.ToString();
            _Tokens.Add(feature);
            if (!_FeatureList.Contains(feature))
            {
                _FeatureList.Add(feature);
            }
            name.Clear();
        }

        /// <summary>
        /// The distinct feature names, in order of first use.
        /// </summary>
        public List<string> FeatureList
        {
            get { return _FeatureList; }
        }

        internal List<string> Tokens
        {
            get { return _Tokens; }
        }
    }

    /// <summary>
    /// Evaluates a feature expression; each name is true when the feature manager reports that
    /// feature enabled. ! binds tightest, then &amp;&amp;, then ||.
    /// </summary>
    public class FeatureExpression : IExpression
    {
        private readonly IFeatureManager _FeatureManager;
        private List<string> _Tokens;
        private int _Position;

        public FeatureExpression(IFeatureManager featureManager)
        {
            _FeatureManager = featureManager;
        }

        public bool Evaluate(string expression)
        {
            _Tokens = new ExpressionParser(expression).Tokens;
            _Position = 0;
            bool result = ParseOr();
            if (_Position != _Tokens.Count)
            {
                throw new FormatException("Unexpected '" + _Tokens[_Position] + "' in feature expression: " + expression);
            }
            return result;
        }

        private bool ParseOr()
        {
            bool result = ParseAnd();
            while (Accept("||"))
            {
                result = ParseAnd() | result;
            }
            return result;
        }

        private bool ParseAnd()
        {
            bool result = ParseNot();
            while (Accept("&&"))
            {
                result = ParseNot() & result;
            }
            return result;
        }

        private bool ParseNot()
        {
            if (Accept("!"))
            {
                return !ParseNot();
            }
            if (Accept("("))
            {
                bool result = ParseOr();
                if (!Accept(")"))
                {
                    throw new FormatException("Missing ')' in feature expression");
                }
                return result;
            }
            if (_Position >= _Tokens.Count)
            {
                throw new FormatException("Incomplete feature expression");
            }
            return _FeatureManager.IsFeatureEnabled(_Tokens[_Position++]);
        }

        private bool Accept(string token)
        {
            if (_Position < _Tokens.Count && _Tokens[_Position] == token)
            {
                _Position++;
                return true;
            }
            return false;
        }
    }
}
