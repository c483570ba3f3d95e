/*
 * A dialog for picking an object, an action on it, and an optional parameter and option, then
 * adding that choice to a case study. The lists cascade: choosing an object type fills the names
 * from the case's matching collection, choosing an object lists its action options, and choosing
 * an action splits its pipe-separated parameter and option strings into two lists and preselects
 * the first of each. Add passes the current choice to the case study while the dialog stays open,
 * so several actions can be added before OK or Cancel. csActionOption describes an action an
 * object offers, and csAction records one chosen action.
 */
using System;
using System.Windows.Forms;

namespace Flaresim
{
	public class viewSelectCSAction : Form
	{
		private System.Windows.Forms.ListBox sbObjectType;
		private System.Windows.Forms.ListBox sbObjectName;
		private System.Windows.Forms.ListBox sbActionName;
		private System.Windows.Forms.Label lblObject;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.HelpProvider hlpFile;

		/// <summary>
		/// Receives the added actions, and its case supplies the objects to list.
		/// </summary>
		private fswCaseStudy _theStudy;
		private string _selectType;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ListBox sbOption;
		private System.Windows.Forms.ListBox sbParameter;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.IContainer components;

		public viewSelectCSAction(fswCaseStudy TheStudy, string SelectType)
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			_theStudy = TheStudy;
			_selectType = SelectType;
			hlpFile.HelpNamespace = fswFlaresim.HelpFile;
			hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
			hlpFile.SetHelpKeyword(this, "1810");
			this.InitialiseObjectTypes();
			this.btnAdd.Visible = true;
		}

		/// <summary>
		/// Clears every list, then fills only the object types; the other lists fill as the user
		/// makes choices.
		/// </summary>
		private void InitialiseObjectTypes()
		{
			sbObjectType.Items.Clear();
			sbObjectName.Items.Clear();
			sbActionName.Items.Clear();
			sbParameter.Items.Clear();
			sbOption.Items.Clear();
			foreach(string s in fswFlaresim.CaseStudyObjectActions)
			{
				sbObjectType.Items.Add(s);
			}
		}

		private void sbObjectType_SelectedIndexChanged(object sender, System.EventArgs ea)
		{
			// Clears each list below this one, so nothing remains from an earlier type; a type
			// that matches no case here leaves the name list empty.
			sbObjectName.Items.Clear();
			sbActionName.Items.Clear();
			sbParameter.Items.Clear();
			sbOption.Items.Clear(); 
			string SelectedType = (string) sbObjectType.SelectedItem;
			switch (SelectedType)
			{
				case "Stack":
					foreach(fswStack obj in _theStudy.GetCase().Stacks)
						sbObjectName.Items.Add(obj);
					break;
				case "Tip":
					foreach(fswTip obj in _theStudy.GetCase().Tips)
						sbObjectName.Items.Add(obj);
					break;
				case "Receptor Point":
					foreach(fswRPoint obj in _theStudy.GetCase().RPoints)
						sbObjectName.Items.Add(obj);
					break;
				case "Receptor Grid":
					foreach(fswRGrid obj in _theStudy.GetCase().RGrids)
						sbObjectName.Items.Add(obj);
					break;
				case "Dispersion":
					foreach(fswGDisp obj in _theStudy.GetCase().GDispersions)
						sbObjectName.Items.Add(obj);
					break;
				case "KODrum":
					foreach(fswKODrum obj in _theStudy.GetCase().KODrums)
						sbObjectName.Items.Add(obj);
					break;
				case "SealDrum":
					foreach(fswSealDrum obj in _theStudy.GetCase().SealDrums)
						sbObjectName.Items.Add(obj);
					break;
			}
		}
        
		private void sbObjectName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			sbActionName.Items.Clear();
			sbParameter.Items.Clear();
			sbOption.Items.Clear(); 
			// Objects in the name list must implement ICaseStudy.
			ICaseStudy Obj = (ICaseStudy) sbObjectName.SelectedItem;
			if(Obj != null)
				foreach(csActionOption s in Obj.GetActionOptions)
					sbActionName.Items.Add(s);
		}
        

		private void sbActionName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			sbParameter.Items.Clear();
			sbOption.Items.Clear(); 
			csActionOption Act = (csActionOption) sbActionName.SelectedItem;
			if(Act != null)
			{
				// An empty string means no parameters, which leaves the list empty and makes
				// Parameter return "".
				if(Act.Parameter != "")
				{
					// For example, "A|B" gives two entries, and the first is selected.
					string[] dPars = Act.Parameter.Split('|');
					foreach(string s in dPars)
						sbParameter.Items.Add(s);
					sbParameter.SelectedIndex = 0;
				}
				if(Act.Options != "")
				{
					string[] dOpts = Act.Options.Split('|');
					foreach(string s in dOpts)
						sbOption.Items.Add(s);
					sbOption.SelectedIndex = 0;
				}
			}
		}
        

		public fswObj Obj 
		{
			get { return (fswObj) sbObjectName.SelectedItem;}
		}

		/// <summary>
		/// Needs an action to be selected; callers check this first, as btnAdd_Click does.
		/// </summary>
		public string Action 
		{
			get { return ((csActionOption) sbActionName.SelectedItem).Action;}
		}
		public string Parameter 
		{
			get { 
				// Returns an empty string when nothing is selected, for example when the action
				// has no parameters.
				if(sbParameter.SelectedIndex >= 0)
					return (string) sbParameter.SelectedItem;
				else
					return "";
			}
		}

		public string Option 
		{
			get { 
				if(sbOption.SelectedIndex >= 0)
					return (string) sbOption.SelectedItem;
				else
					return "";
			}
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// Nothing is added until an action is chosen.
			if(sbActionName.SelectedItem != null)
				_theStudy.AddAction(this.Obj, this.Action, this.Parameter, this.Option); 
		}

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Form Designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewSelectCSAction));
            this.sbObjectType = new System.Windows.Forms.ListBox();
            this.sbObjectName = new System.Windows.Forms.ListBox();
            this.sbActionName = new System.Windows.Forms.ListBox();
            this.lblObject = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.hlpFile = new System.Windows.Forms.HelpProvider();
            this.label4 = new System.Windows.Forms.Label();
            this.sbOption = new System.Windows.Forms.ListBox();
            this.sbParameter = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // sbObjectType
            // 
            this.sbObjectType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.sbObjectType.FormattingEnabled = true;
            this.sbObjectType.Location = new System.Drawing.Point(6, 21);
            this.sbObjectType.Name = "sbObjectType";
            this.sbObjectType.Size = new System.Drawing.Size(112, 199);
            this.sbObjectType.TabIndex = 0;
            this.sbObjectType.SelectedIndexChanged += new System.EventHandler(this.sbObjectType_SelectedIndexChanged);
            // 
            // sbObjectName
            // 
            this.sbObjectName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.sbObjectName.DisplayMember = "Name";
            this.sbObjectName.FormattingEnabled = true;
            this.sbObjectName.Location = new System.Drawing.Point(124, 21);
            this.sbObjectName.Name = "sbObjectName";
            this.sbObjectName.Size = new System.Drawing.Size(190, 199);
            this.sbObjectName.TabIndex = 1;
            this.sbObjectName.ValueMember = "Name";
            this.sbObjectName.SelectedIndexChanged += new System.EventHandler(this.sbObjectName_SelectedIndexChanged);
            // 
            // sbActionName
            // 
            this.sbActionName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sbActionName.DisplayMember = "Action";
            this.sbActionName.FormattingEnabled = true;
            this.sbActionName.Location = new System.Drawing.Point(320, 21);
            this.sbActionName.Name = "sbActionName";
            this.sbActionName.Size = new System.Drawing.Size(186, 95);
            this.sbActionName.TabIndex = 2;
            this.sbActionName.ValueMember = "Description";
            this.sbActionName.SelectedIndexChanged += new System.EventHandler(this.sbActionName_SelectedIndexChanged);
            // 
            // lblObject
            // 
            this.lblObject.AutoSize = true;
            this.lblObject.Location = new System.Drawing.Point(3, 5);
            this.lblObject.Name = "lblObject";
            this.lblObject.Size = new System.Drawing.Size(38, 13);
            this.lblObject.TabIndex = 3;
            this.lblObject.Text = "Object";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(121, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Name";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(317, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Action";
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(320, 226);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(90, 32);
            this.btnAdd.TabIndex = 6;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(416, 226);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(90, 32);
            this.btnOk.TabIndex = 7;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(224, 226);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 32);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(413, 133);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(38, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Option";
            // 
            // sbOption
            // 
            this.sbOption.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sbOption.DisplayMember = "Description";
            this.sbOption.FormattingEnabled = true;
            this.sbOption.Location = new System.Drawing.Point(416, 150);
            this.sbOption.Name = "sbOption";
            this.sbOption.Size = new System.Drawing.Size(90, 69);
            this.sbOption.TabIndex = 11;
            this.sbOption.ValueMember = "Description";
            // 
            // sbParameter
            // 
            this.sbParameter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sbParameter.DisplayMember = "Description";
            this.sbParameter.FormattingEnabled = true;
            this.sbParameter.Location = new System.Drawing.Point(320, 150);
            this.sbParameter.Name = "sbParameter";
            this.sbParameter.Size = new System.Drawing.Size(90, 69);
            this.sbParameter.TabIndex = 13;
            this.sbParameter.ValueMember = "Description";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(317, 133);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Parameter";
            // 
            // viewSelectCSAction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(515, 262);
            this.Controls.Add(this.sbParameter);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.sbOption);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblObject);
            this.Controls.Add(this.sbActionName);
            this.Controls.Add(this.sbObjectName);
            this.Controls.Add(this.sbObjectType);
            this.Icon = globals.AppIcon;
            this.MinimumSize = new System.Drawing.Size(531, 290);
            this.Name = "viewSelectCSAction";
            this.Text = "Select Action";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
    }

    public class csActionOption
    {
        private string _action;
        private string _parameter;
        private string _outputOption;

        /// <summary>
        /// Finds the object's action option whose name matches Desc, ignoring case. Returns null
        /// when the object is null or no option matches. The object must implement ICaseStudy.
        /// </summary>
        public static csActionOption GetActionOption(fswObj TheObject, string Desc)
        {
            if (TheObject != null)
                return ((ICaseStudy)TheObject).GetActionOptions.Find((ao) => ao.Action.ToLower() == Desc.ToLower());
            else
                return null;
        }
        
        public csActionOption(string Action, string Parameters, string Options)
        {
            _action = Action;
            _parameter = Parameters;
            _outputOption = Options;
        }

        public string Action { get { return _action; } }
        public string Parameter { get { return _parameter;} }
        public string Options { get { return _outputOption; } }
        public bool ValidateParameter(string Test)
        {
            // Compares Test against each pipe-separated entry, ignoring case; for example,
            // "Max|Min" accepts "max".
            string[] sPars = _parameter.Split('|');
            foreach(string s in sPars)
                if(s.ToLower() == Test.ToLower())
                    return true;
            return false;
         }
        public bool ValidateOption(string Test)
        {
            string[] sOpts = _outputOption.Split('|');
            foreach(string s in sOpts)
                if(s.ToLower() == Test.ToLower())
                    return true;
            return false;
        }
    }

    /// <summary>
    /// One chosen action in a case study: the target object, the action, its parameter and option,
    /// plus a user description and a selection flag.
    /// </summary>
    public class csAction
    {
        private fswObj _owner;
        private bool _selected;
        private string _userDesc;
        private string _action;
        private string _parameter;
        private string _option;

        //Constructors

        public csAction(fswObj Owner, string Action, string Parameter, string Option)
        {
            _owner = Owner;
            _userDesc = "";
            _action = Action;
            _parameter = Parameter;
            _option = Option;
        }

        public csAction(csAction ActObj)
        {
            _owner = ActObj.Owner;
            _action = ActObj.Action;
            _parameter = ActObj.Parameter;
            _option = ActObj.Option;
            _userDesc = ActObj.UserDescription;
            _selected = ActObj.Selected;
        }

        public fswObj Owner { get { return _owner;}}
        public string Action {get { return _action;}}
        public string Parameter {get {return _parameter;}}
        public string Option {get {return _option;}}
        /// <summary>
        /// A user description, when set, replaces the generated name.
        /// </summary>
        public string Description{get { 
									      if(_userDesc != "")
									      	return _userDesc; 
									      else
									      	return this.FullDescription;
									  }
		}
        /// <summary>
        /// Joins the owner name, action, parameter and option with underscores, for example
        /// "obj_act_par_opt".
        /// </summary>
        public string FullDescription{get { 
									      		return this.Owner.Name + "_" + _action + "_" + _parameter + "_" + _option; 
									  }
		}
		public string FileName{get { 
									      if(_userDesc != "")
									      	return _userDesc; 
									      else
									      	return this.FileNameDescription;
									  }
		}
		/// <summary>
		/// Like FullDescription but without the option, for example "obj_act_par".
		/// </summary>
		public string FileNameDescription{get { 
									      return this.Owner.Name + "_" + _action + "_" + _parameter; 
									  }
		}
        public string UserDescription { get{return _userDesc;} set {_userDesc = value;}}
        public bool Selected { get{return _selected;} set {_selected = value;}}
    }
}
