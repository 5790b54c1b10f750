namespace BradeVel.Drivers.GARRITRO_SAPS
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using BradeVel.BaseClasses.EditDriver;


    /// <summary>
    /// Port configuration UI for Siemens Saphir
    /// </summary>
    public class PortSIOControl : BradeVel.BaseClasses.EditDriver.PortSIOControl
    {
		private System.ComponentModel.IContainer components = null;

        #region PortSIOControl
        /// <summary>
        /// Hides the station selector and disables "panel1" and "lbSIOType" on the base panel;
        /// these names must match controls created by the base class.
        /// </summary>
        public PortSIOControl()
            : base()
        {
            InitializeComponent();
            this.ControlEnable("panel1", false);
            this.ControlEnable("lbSIOType", false);
            this.ControlShow("lbStation", false);
            this.ControlShow("udStation", false);
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Disposes the designer container only when called from Dispose(), then always lets the
        /// base class release its own controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        /// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
        #endregion
    }
}
