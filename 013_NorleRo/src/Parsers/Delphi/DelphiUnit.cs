/*
 * Holds a Delphi unit as separate SourceCode pieces: the unit name, the interface section with its
 * uses clause and remaining text, and the implementation section with its uses clause and one
 * named piece per function.
 */
using System;

namespace NorleRo.Parsers.Delphi
{
    public class DelphiUnit : SourceCode, Interfaces.IHasName
    {
        public string Name { get; set; } = "";

        public SourceCode UnitName = new ();

        public _interface Interface = new ();
        public class _interface : SourceCode
        {
            public SourceCode Uses = new();

            public SourceCode Remainder = new();
        }

        public _implementation Implementation = new ();
        public class _implementation : SourceCode
        {
            public SourceCode Uses = new ();
            public _function[] Functions = Array.Empty<_function>();
            public class _function : SourceCode
            {
                public string Name = "";
            }
        }
    }
}
