using DevUI.WinForms;
using DynamicData;
using NorleRo.CleanUp;
using NorleRo.Interfaces;

namespace DevUI.GUI_ControlTypes
{
    partial class PopListParticipant
    {
        /// <summary>
        /// Claims the first free entry of the pool and rebinds the list each time the pool
        /// changes; choosing another entry in the list claims it and hands the old one back.
        /// </summary>
        public PopListParticipant(MultiListBinding master, IListBinding listBinding)
        {
            this.master = master;
            this.listBinding = listBinding;
            _cleanUp = new DisposableComposite();

            if (master.Count > 0)
                Lock(master.List.Items.First().ID);

            _cleanUp.Add(master.List.Connect().Subscribe(_ => rebind(entry =>
            {
                if (Selected == null || entry.ID != Selected.ID)
                    Lock(entry.ID);
            })));
        }
    }
}
