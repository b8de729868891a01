/*
 * Describes formatting for grid cells: the font settings inherited from FontFormat plus an
 * optional background colour, either aimed at a single cell by row and column index or grouped
 * into a range of further formats.
 */
using DevUI.Formating;

using System;
using System.Collections.Generic;
using System.Drawing;

using NorleRo.Generics;

namespace DevUI.GUI_Elements {
    public record CellFormating : FontFormat
    {
        /// <summary>
        /// Unlike the nested records' fields this one is not readonly and has a plain setter, so
        /// the background can still change after construction.
        /// </summary>
        private IOptional<Color> backGround;

        public IOptional<Color> BackGround {
            get => backGround;
            set => backGround = value;
        }

        public record Cell : CellFormating
        {
            private readonly int rowIndex;
            private readonly int columnIndex;

            public Int32 RowIndex {
                get => rowIndex;
                init => rowIndex = value;
            }

            public Int32 ColumnIndex {
                get => columnIndex;
                init => columnIndex = value;
            }
        }

        public record Range : CellFormating
        {
            /// <summary>
            /// A with-expression copy of a Range copies only this list reference, so Add on the
            /// copy also changes the original.
            /// </summary>
            private readonly List<CellFormating> values = new();

            public List<CellFormating> Value => values;

            public void Add(CellFormating value) => Value.Add(value);
        }
    }
}
