using System;
using System.Windows.Forms;
namespace Flaresim
{
	public partial class viewCompSelect
	{
		private fswComposition _theComp;
		
		//True = Add Mode,  False = Remove mode
		private bool _mode;
		
		/// <summary>
		/// AddMode true lists components that can be added, and false lists current components for
		/// removal.
		/// </summary>
		public viewCompSelect(fswComposition Comp, bool AddMode)
		{
			
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			
			//Add any initialization after the InitializeComponent() call
			_theComp = Comp;
			_mode = AddMode;
			
			if(AddMode){
				this.Text = "Select Components to Add";
				btnOk.Text = "Add";
				LoadAddList();
			}
			else
			{
				this.Text = "Select Components to Remove";
				btnOk.Text = "Remove";
				LoadRemoveList();
			}
			
			hlpFile.HelpNamespace = fswFlaresim.HelpFile;
			hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
			hlpFile.SetHelpKeyword(this, "1254");
		}
		
		//Select the components from list
		private void btnOk_Click(System.Object sender, System.EventArgs e)
		{
			
			if(_mode) {


				// The list allows several items to be selected. Each selected item is applied to
				// the composition when OK is pressed.
				foreach (fswComponent p in lstComponents.SelectedItems) {
					//ADD
					_theComp.AddComponent(p, true);
				}

			}
			else
			{

				foreach (fswComponent p in lstComponents.SelectedItems) { 
					_theComp.RemoveComponent(p, true);
				}
			}
			
			// Pressing OK with nothing selected changes nothing.
			this.Close();
		}
		
		//Cancel
		private void btnCancel_Click(System.Object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		private void LoadAddList(){
			lstComponents.Items.Clear();
			lstComponents.DisplayMember = "Name";
			// Lists only case components that are not already in the composition and are
			// thermo-compatible with it.
			foreach(fswComponent comp in _theComp.GetCase().Components){
				//find comp in the comp object
				fswComponent o = _theComp.GetComponent(comp.Key);
                bool compatible = _theComp.IsThermoCompatible(comp.Key);
                //not found so add it to the list
                if (o == null & compatible) {
					lstComponents.Items.Add(comp);
                }
			}
		}
		
		private void LoadRemoveList()
		{
			
			lstComponents.Items.Clear();
			lstComponents.DisplayMember = "Name";
			for(int i = 0; i < _theComp.Count; i++) {
				fswComponent comp = _theComp.GetComponent(i);
				// Null entries are skipped.
				if(comp != null){
					lstComponents.Items.Add(comp);
				}
			}
		}
	}
	
}
