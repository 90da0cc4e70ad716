/*
 * Base for docked windows that follow the application's current DockPanel. Each instance takes the
 * panel stored in Core.CoreData when it is created, and moves to a new one whenever CoreData
 * raises a change for that key.
 */
using WeifenLuo.WinFormsUI.Docking;

namespace IReaper
{
    public class iReaperDockContent : DockContent
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing stops the shared CoreData event from keeping this window referenced
            // and from calling it after disposal.
            Core.CoreData.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(CoreData_PropertyChanged);
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        public iReaperDockContent()
        {
            InitializeComponent();
            Core.CoreData.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(CoreData_PropertyChanged);
            this.DockPanel = Core.CoreData[CoreDataType.DockPanel] as DockPanel; //系统更改DockPanel的时候，全局父容器改变。
        }

        private void CoreData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == CoreDataType.DockPanel.ToString())
            {
                DockPanel dockPanel = Core.CoreData[CoreDataType.DockPanel] as DockPanel;
                // Reassigns only when the stored panel differs, so repeated notifications with the
                // same panel cause no move.
                if (this.DockPanel != dockPanel)
                {
                    this.DockPanel = dockPanel;
                    return;
                }
            }
        }
    }
}
