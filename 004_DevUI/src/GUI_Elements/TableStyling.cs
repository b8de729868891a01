/*
 * Carries grid presentation settings: overall styling, colours, per-column styles and an optional
 * global font. StyledTable pairs these settings with a DataTable. Every member has a default, so a
 * bare StyledTable is an empty table with default options. The Data factory gives a preset look
 * for raw data.
 */
using DevUI.Formating;

using System.Collections.Generic;
using System.Data;

using NorleRo.Generics;

namespace DevUI.GUI_Elements
{
    public record TableStyling {
        private readonly GridStylingOptions stylingOptions = new();
        private readonly GridColorOptions colorOptions = new();
        private readonly List<GridColumnStyling> columnStylings = new();
        /// <summary>
        /// Starts empty, so a global font is present only when one is supplied at initialisation.
        /// </summary>
        private readonly IOptional<FontFormat> globalFont = IOptional.Empty<FontFormat>();

        public GridStylingOptions StylingOptions {
            get => stylingOptions;
            init => stylingOptions = value;
        }

        public GridColorOptions ColorOptions {
            get => colorOptions;
            init => colorOptions = value;
        }

        public List<GridColumnStyling> ColumnStylings {
            get => columnStylings;
            init => columnStylings = value;
        }

        public IOptional<FontFormat> GlobalFont {
            get => globalFont;
            init => globalFont = value;
        }
    }

    public sealed record StyledTable : TableStyling
    {
        private readonly DataTable content = new();

        public DataTable Content {
            get => this.content;
            init => this.content = value;
        }

        /// <summary>
        /// Preset for raw data: alternating row colours, gridlines shown, header hidden, and the
        /// console font family at size 9. The given table is used as-is, not copied.
        /// </summary>
        public static StyledTable Data(DataTable data) => new()
        {
            Content = data,
            ColorOptions = new() {
                AlternateRowColors = true
            },
            StylingOptions = new() {
                ShowGridlines = true,
                ShowHeader = false
            },
            GlobalFont = IOptional.Set<FontFormat>(FontCreator.Create(FontFamilies.Console, 9))
        };
    }
}
