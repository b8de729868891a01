/*
 * A grid-based display component that holds an IGridView and its formatting options. The options
 * cover whether samples, page numbers and entry numbers are shown, and the font, which defaults to
 * Segoe at size 9. DataGridBehaviour is the concrete type; its two-argument constructor first runs
 * the grid-only constructor and then passes the given data to DisplayDeviceData.
 */
using DevUI.Formating;
using DevUI.InvocationService;
using DevUI.InvocationService.DisplayInterfaces;
using DevUI.GUI_Elements;
using LanmeDex.Data;
using DallaDex.Classes;
using DevUI.WinForms;
using DevUI.UserControls;
using NorleRo.Interfaces;
using System.Windows.Forms;

namespace DevUI.DataDisplay
{
    public class DataGridBehaviour : DataGridBehaviourBase
    {
        public DataGridBehaviour(IGridView grid, DRANOVEXDeviceData data)
            : this(grid)
        {
            DisplayDeviceData(data);
        }

        public DataGridBehaviour(IGridView grid)
            : base(grid)
        {
        }
    }

    public abstract class DataGridBehaviourBase : Component, IDataDisplay, IDeviceDisplay
    {
        readonly IGridView grid;

        /// <summary>
        /// The options are init-only, so they are fixed once the object initializer ends; samples
        /// start off, while page and entry numbers start on.
        /// </summary>
        public bool DisplaySamples { get; init; } = false;
        public bool DisplayPageNumber { get; init; } = true;
        public bool DisplayEntryNumber { get; init; } = true;
        public FontFormat Font { get; init; } = FontCreator.Create(FontFamilies.Segoe, 9);


        public DataGridBehaviourBase(IGridView grid)
        {
            this.grid = grid;
        }

        // used for all non value types
        protected virtual string MapValue(Named<Type> column, object value)
        {
            return $"{value}";
        }

      
        #region ------ Displaying ------


        public void DisplayDeviceData(DRANOVEXDeviceData data)
        {
          
        }

        #endregion



        public void ClearData()
        {
        }
    }
}
