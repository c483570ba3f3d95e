/*
 * Hosts one flare case in a window. The left panel holds a tree whose fixed category nodes are
 * tagged with the case's collections. Editor forms for case objects are embedded as non-top-level
 * children of the right panel. Two list boxes at the bottom log actions and errors. Most routing
 * is driven by object keys: the first three characters pick a category, and a space inside a key
 * marks an individual object rather than a collection. Load must run before the summary toggle
 * methods, because it computes the expanded and contracted widths they rely on. After that, tree,
 * menu and status updates are pushed in through the public methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Flaresim
{
    public partial class viewCase : Form
    {
        /// <summary>
        /// True while the summary panel is contracted to the vertical toolbar. The SplitterMoved
        /// handler uses it to decide which width to snap the splitter back to.
        /// </summary>
        private Boolean _minimized;
        /// <summary>
        /// Width of the expanded summary panel, set in Load from the calculate button. It stays
        /// zero until Load has run.
        /// </summary>
        private Int32 _sumWidth;
        /// <summary>
        /// Width of the contracted summary panel, set in Load from the vertical calculate button.
        /// </summary>
        private Int32 _minWidth;
        /// <summary>
        /// The case this window shows. FormClosed deletes the case and then nulls this field.
        /// </summary>
        private fswCase _caseObj;
        public viewCase(fswCase theCase)
        {
            InitializeComponent();
            this._caseObj = theCase;
            // Entries built by BuildViewMenu use ImageIndex values 3, 4 and 6, which only resolve
            // because this image list is attached here.
            this.cmsOpenObject.ImageList = this.imageList1;
            // Mono hides a shown form when it is made a child (TopLevel = false); the editors hosted
            // in Panel2 are shown, as ViewData left them.
            this.splitContainer2.Panel2.ControlAdded += (s, e) => e.Control.Show();
            //the Help
            this.hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            this.hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            this.hlpFile.SetHelpKeyword(this, "1130");
        }

        /// <summary>
        /// Read-only access to the case that owns this window.
        /// </summary>
        public fswCase ObjectOwner
        {
            get { return this._caseObj; }
        }

        /// <summary>
        /// Runs in a fixed order: widths first, because SetTreeViewSize and the toggle methods read
        /// them, then the tree, then the view menu that mirrors the tree's objects, and finally
        /// status colours and expansion.
        /// </summary>
        private void caseParent_Load(object sender, EventArgs e)
        {
            // Passes the two hidden grids flxTest and flxTest2 to the shared grid helper.
            grids.SetSizeInfo(this.flxTest, flxTest2);
            // At the designer sizes the calculate button is 218 wide, so this gives 220. The
            // vertical calculate button is 24 wide, giving 28 for the line below.
            this._sumWidth = this.btnCalculate.Width + 2;
            this._minWidth = this.tsbtnVerticalCalc.Width + 4;
            // Starts in expanded mode. If a new case has no wizard, neither toggle below runs, and
            // this layout with the designer's splitter distance remains.
            this.tsContracted.Visible = false;
            this.BuildTheTreeView();
            this.SetTreeViewSize();
            this.Text = this._caseObj.FullName;
            // A new case shows its wizard editor inside the right panel and contracts the summary
            // to leave room. A loaded case expands the summary instead and reloads its stored
            // errors.
            if (this._caseObj.NewCase)
            {
                if (this._caseObj.Wizard != null)
                {
                    Form f = (Form)this._caseObj.Wizard.ViewData();
                    // A form must stop being top-level before it can be added to another control's
                    // Controls collection; otherwise WinForms rejects the add.
                    f.TopLevel = false;
                    this.splitContainer2.Panel2.Controls.Add(f);
                    f.Left = 5;
                    f.Top = 5;
                    this.tsbtnMinimiseSummary_Click(this, new EventArgs());
                }
                this.actionManager.Items.Add("New Model");
            }
            else
            {
                this.tsbtnMaximiseSummary_Click(this, new EventArgs());
                // Log lines take the form "<short time> : Loaded <path>".
                this.actionManager.Items.Add(String.Format("{0} : Loaded {1}", DateTime.Now.ToString("t"), this._caseObj.FullName));
                this._caseObj.LoadSavedErrors();
            }

            // Built after the tree so that each object already exists before its menu entry is
            // refreshed.
            this.BuildViewMenu();
            this.UpdateStatus();
            this.ExpandTree();

        }

        /// <summary>
        /// Cascades embedded editors so they do not open exactly on top of each other. The offset
        /// grows by 30 pixels down and 50 across for each control already in the panel. When the
        /// offset would push the form past the panel edge, it resets to 30 or 50. A form larger
        /// than the panel in either dimension is pinned to 1 on that axis. Example: panel height
        /// 425, form height 300, remainder 125. With 2 hosted controls Top is 30 + 60 = 90; with 4
        /// it would be 150, which exceeds 125, so Top becomes 30.
        /// </summary>
        private void RelocateForm(Form TheForm)
        {
            int AvailHeight = this.splitContainer2.Panel2.Height;
            int AvailWidth = this.splitContainer2.Panel2.Width;
            int HeightRemainder = AvailHeight - TheForm.Height;
            if (HeightRemainder < 0)
            {
                TheForm.Top = 1;
            }
            else
            {
                // Callers run this before adding the form, so Count does not include the form
                // being placed.
                TheForm.Top = 30 + 30 * this.splitContainer2.Panel2.Controls.Count;
                if (TheForm.Top > HeightRemainder)
                {
                    TheForm.Top = 30;
                }
            }
            int WidthRemainder = AvailWidth - TheForm.Width;
            if (WidthRemainder < 0)
            {
                TheForm.Left = 1;
            }
            else
            {
                TheForm.Left = 50 + 50 * this.splitContainer2.Panel2.Controls.Count;
                if (TheForm.Left > WidthRemainder)
                {
                    TheForm.Left = 50;
                }
            }
        }

        /// <summary>
        /// Links the fixed designer nodes to the case's data, then adds a child node for every
        /// existing object. Find throws IndexOutOfRangeException if a name here does not match a
        /// designer node Name. The Grid, Shield, AssistFluid, Dispersion, Note and Study category
        /// nodes get no tag here, so selecting them takes the untagged branch of AfterSelect.
        /// </summary>
        private void BuildTheTreeView()
        {
            // Nodes[0] is the Case Summary root, the only top-level node.
            this.treeView1.Nodes[0].Tag = this._caseObj.CaseSummary;
            this.treeView1.Nodes.Find("CalculationOptions", true)[0].Tag = this._caseObj.CalcOptions;
            this.treeView1.Nodes.Find("ComponentManagement", true)[0].Tag = this._caseObj.Components;
            this.treeView1.Nodes.Find("Point", true)[0].Tag = this._caseObj.RPoints;
            this.treeView1.Nodes.Find("Tip", true)[0].Tag = this._caseObj.Tips;
            this.treeView1.Nodes.Find("Fluid", true)[0].Tag = this._caseObj.Fluids;
            this.treeView1.Nodes.Find("Environment", true)[0].Tag = this._caseObj.Environments;
            this.treeView1.Nodes.Find("Stack", true)[0].Tag = this._caseObj.Stacks;
            this.treeView1.Nodes.Find("KODrum", true)[0].Tag = this._caseObj.KODrums;
            this.treeView1.Nodes.Find("SealDrum", true)[0].Tag = this._caseObj.SealDrums;
            // Each AddTreeItem call selects its new node, so once the loops finish, the last
            // object added is selected.
            foreach (fswEnvironment o in this._caseObj.Environments)
            {
                AddTreeItem(o);
            }
            foreach (fswFluid o in this._caseObj.Fluids)
            {
                AddTreeItem(o);
            }
            foreach (fswStack o in this._caseObj.Stacks)
            {
                AddTreeItem(o);
            }
            foreach (fswTip o in this._caseObj.Tips)
            {
                AddTreeItem(o);
            }
            foreach (fswRPoint o in this._caseObj.RPoints)
            {
                AddTreeItem(o);
            }
            foreach (fswRGrid o in this._caseObj.RGrids)
            {
                AddTreeItem(o);
            }
            foreach (fswShield o in this._caseObj.Shields)
            {
                AddTreeItem(o);
            }
            foreach (fswKODrum o in this._caseObj.KODrums)
            {
                AddTreeItem(o);
            }
            foreach (fswSealDrum o in this._caseObj.SealDrums)
            {
                AddTreeItem(o);
            }

            foreach (fswAssistFluid o in this._caseObj.AssistFluids)
            {
                AddTreeItem(o);
            }
            foreach (fswGDisp o in this._caseObj.GDispersions)
            {
                AddTreeItem(o);
            }
            foreach (fswNote o in this._caseObj.Notes)
            {
                AddTreeItem(o);
            }
            foreach (fswCaseStudy o in this._caseObj.CaseStudies)
            {
                AddTreeItem(o);
            }

        }

        public void ExpandTree()
        {
            // Looked up by the root's Name, "CaseSummary", which is set in the designer.
            this.treeView1.Nodes["CaseSummary"].ExpandAll();
        }

        /// <summary>
        /// Fills the tree down from the Copy/Delete button row. Example: btnCopy ends at 92 + 23 =
        /// 115. With splitContainer2.Bottom at 427 and an item height of 16, the tree is 427 - 115
        /// - 16 = 296 high.
        /// </summary>
        private void SetTreeViewSize()
        {
            this.treeView1.Width = this._sumWidth;
            Int32 buttonEdgeTop = this.btnCopy.Top + this.btnCopy.Height;
            Int32 spaceBelowTop = this.splitContainer2.Bottom - buttonEdgeTop - this.treeView1.ItemHeight;
            this.treeView1.Height = spaceBelowTop;
        } 

        /// <summary>
        /// Searches all tree levels for a node whose Name equals the object's key; does nothing if
        /// there is no such node.
        /// </summary>
        private void UpdateTreeItem(fswObj Sender)
        {
            TreeNode[] o = this.treeView1.Nodes.Find(Sender.Key, true);
            if (o.Length > 0)
            {
                this.UpdateTreeNode(o[0]);
            }
        }

        /// <summary>
        /// Public entry for a newly created object: adds its tree node, then rebuilds the whole
        /// view menu so the new object appears there too.
        /// </summary>
        public void AddItem(fswObj TheObj)
        {
            this.AddTreeItem(TheObj);
            this.BuildViewMenu();
        }
        /// <summary>
        /// Picks the category node from the first three characters of the key. For example, a key
        /// starting "Env" goes under the node named "Environment". A prefix not listed here adds
        /// nothing. Keys shorter than three characters make Substring throw.
        /// </summary>
        private void AddTreeItem(fswObj Sender)
        {
            TreeNode[] o;
            switch (Sender.Key.Substring(0, 3))
            {
                case "Env" :
                    o = this.treeView1.Nodes.Find("Environment", true);
                    break;
                case "Flu" :
                    o = this.treeView1.Nodes.Find("Fluid", true);
                    break;
                case "Sta" :
                    o = this.treeView1.Nodes.Find("Stack", true);
                    break;
                case "Tip" :
                    o = this.treeView1.Nodes.Find("Tip", true);
                    break;
                case "Poi" :
                    o = this.treeView1.Nodes.Find("Point", true);
                    break;
                case "Gri" :
                    o = this.treeView1.Nodes.Find("Grid", true);
                    break;
                case "Shi" :
                    o = this.treeView1.Nodes.Find("Shield", true);
                    break;
                case "Ass" :
                    o = this.treeView1.Nodes.Find("AssistFluid", true);
                    break;
                case "Dis" :
                    o = this.treeView1.Nodes.Find("Dispersion", true);
                    break;
                case "KOD":
                    o = this.treeView1.Nodes.Find("KODrum", true);
                    break;
                case "Sea":
                    o = this.treeView1.Nodes.Find("SealDrum", true);
                    break;
                case "Not":
                    o = this.treeView1.Nodes.Find("Note", true);
                    break;
                case "Stu":
                    o = this.treeView1.Nodes.Find("Study", true);
                    break;


                default:
                    o = null;
                    break;
            }
            if (o != null)
            {
                // The key becomes the node's Name, which is what later Find calls on the key rely
                // on.
                TreeNode treeObject = o[0].Nodes.Add(Sender.Key, Sender.Name);
                // Setting SelectedNode can raise AfterSelect while Tag is still null. The explicit
                // call below runs the handler again with the tag in place, so the button states
                // match the new object.
                this.treeView1.SelectedNode = treeObject;
                treeObject.Tag = Sender;
                this.treeView1_AfterSelect(this.treeView1, null);
                // Sets the node's text and icon, and refreshes the icon of its category.
                this.UpdateTreeNode(treeObject);
            }
        }


        /// <summary>
        /// Undoes everything AddTreeItem, BuildViewMenu and the view handlers set up for an object:
        /// its embedded editor, its view-menu entry and its tree node. The category icon is then
        /// recomputed without it.
        /// </summary>
        public void RemoveItem(fswObj Sender)
        {
            Form o = (Form)Sender.GetView();
            if (o != null)
            {
                if (this.splitContainer2.Panel2.Contains(o))
                {
                    this.splitContainer2.Panel2.Controls.Remove(o);
                }
                // Clears only the local reference; the form object itself is not disposed here.
                o = null;
            }
            this.RemoveViewMenuItem(Sender);
            TreeNode[] t = this.treeView1.Nodes.Find(Sender.Key, true);
            if (t.Length > 0)
            {
                // Object nodes always sit under a category node, so Parent is relied on to be
                // non-null.
                TreeNode parent = t[0].Parent;
                t[0].Tag = null;
                parent.Nodes.Remove(t[0]);
                this.UpdateParentTreeNode(parent);
            }

        }

        /// <summary>
        /// Fixed objects (case summary, calculation options, components) keep their designer node
        /// text and have no renamed menu entry, so they are skipped.
        /// </summary>
        public void UpdateView(fswObj TheObj)
        {
            if (!IsFixed(TheObj.Key))
            {
                this.UpdateTreeItem(TheObj);
                this.UpdateViewMenuItem(TheObj);
            }
        }

        /// <summary>
        /// Embeds an editor, relocating it only on its first add so an already hosted form keeps
        /// its place. The summary is then expanded.
        /// </summary>
        public void AddFormView(Form theForm)
        {
            theForm.TopLevel = false;
            if ( theForm != null )
            {
                if (!this.splitContainer2.Panel2.Contains(theForm))
                {
                    this.RelocateForm(theForm);
                    this.splitContainer2.Panel2.Controls.Add(theForm);
                }
            }
            theForm.BringToFront();
            this.tsbtnMaximiseSummary_Click(this, new EventArgs());
        }

        /// <summary>
        /// Detaches an editor if it is hosted, then expands the summary.
        /// </summary>
        public void RemoveFormView(Form theForm)
        {
            if ( theForm != null )
            {
                if (this.splitContainer2.Panel2.Contains(theForm))
                {
                    this.splitContainer2.Panel2.Controls.Remove(theForm);
                }
            }
            this.tsbtnMaximiseSummary_Click(this, new EventArgs());
        }

        /// <summary>
        /// Detaches the wizard editor embedded by Load and re-expands the summary that Load
        /// contracted for it.
        /// </summary>
        public void RemoveWizard(fswObj Wizard)
        {
            Form f = (Form)Wizard.GetView();
            if (f != null)
            {
                if (this.splitContainer2.Panel2.Contains(f))
                {
                    this.splitContainer2.Panel2.Controls.Remove(f);
                }
                f = null;
            }
            this.tsbtnMaximiseSummary_Click(this, new EventArgs());
        }

        delegate void UpdateTreeNodeDelegate(TreeNode node);

        /// <summary>
        /// Sets a node's text and icon from its object. Image indexes follow the designer's image
        /// keys: 6 Ignored for inactive, 4 tick for ready, 3 cross for not ready. Notes always get
        /// 0, Settings, whatever their state. The node's Tag must be an fswObj.
        /// </summary>
        public void UpdateTreeNode(TreeNode TheNode)
        {
            if (this.treeView1.InvokeRequired)
            {
                // Calls from a worker thread are queued to the UI thread and return at once; the
                // update then happens on the UI thread.
                this.treeView1.BeginInvoke(new UpdateTreeNodeDelegate(this.UpdateTreeNode), new object[] { TheNode });
            }
            else
            {
                fswObj o = (fswObj)TheNode.Tag;
                TheNode.Text = o.Name;
                if (!o.IsActive)
                {
                    TheNode.SelectedImageIndex = 6;
                    TheNode.ImageIndex = 6;
                }
                else if (o.IsReady())
                {
                    TheNode.SelectedImageIndex = 4;
                    TheNode.ImageIndex = 4;
                }
                else
                {
                    TheNode.SelectedImageIndex = 3;
                    TheNode.ImageIndex = 3;
                }
                if (o.Key.Substring(0, 3) == "Not")
                {
                    TheNode.SelectedImageIndex = 0;
                    TheNode.ImageIndex = 0;
                }

                // After the node itself, its category icon is recomputed, and the node is selected
                // and focused.
                this.UpdateParentTreeNode(TheNode.Parent);
                this.treeView1.SelectedNode = TheNode;
                this.treeView1.Select();
            }
        }

        /// <summary>
        /// Summarises a category from its children. Only active children count, and all children
        /// must carry an fswObj tag. Any active child not ready gives 1, stop. Active children that
        /// are all ready give 5, SuccessComplete. With no active children, required categories get
        /// 1 and others get 2, space. Example: one ready stack plus one ignored unfinished stack
        /// means count 1 and all complete, so the result is 5. Fluids that are all ignored give
        /// count 0, and Fluid is required, so the result is 1.
        /// </summary>
        public void UpdateParentTreeNode(TreeNode TheNode)
        {
            Boolean allComplete = true;
            int count = 0;


            // The Notes category keeps the Settings icon whatever its children's state.
            if (TheNode.Name.Substring(0, 3) == "Not")
            {
                TheNode.SelectedImageIndex = 0;
                TheNode.ImageIndex = 0;
                return;
            }


            foreach (TreeNode n in TheNode.Nodes)
            {
                fswObj o = (fswObj)n.Tag;
                if (o.IsActive)
                {
                    count += 1;
                    if (!o.IsReady())
                    {
                        allComplete = false;
                    }
                }

            }
            if (count > 0 && !allComplete)
            {
                TheNode.SelectedImageIndex = 1;
                TheNode.ImageIndex = 1;
            }
            else if(count>0)
            {
                TheNode.SelectedImageIndex = 5;
                TheNode.ImageIndex = 5;
            }
            else if (this.IsRequiredItem(TheNode.Name))
            {
                TheNode.SelectedImageIndex = 1;
                TheNode.ImageIndex = 1;
            }
            else
            {
                TheNode.SelectedImageIndex = 2;
                TheNode.ImageIndex = 2;
            }
        }

        /// <summary>
        /// Refreshes the calculate button text and colour, and the error list colour, from the
        /// case. When called off the UI thread, it only clears LastFocus and leaves the display
        /// unchanged.
        /// </summary>
        public void UpdateStatus()
        { 
            if (this.btnCalculate.InvokeRequired)
            {
                fswFlaresim.LastFocus = null;
            }
            else
            {
                if (this._caseObj.ResultsOK())
                {
                    if (this._caseObj.CalcOptions.SizingMode)
                    {
                        this.btnCalculate.BackColor = globals.CompleteBackColour;
                        this.tsContracted.BackColor = globals.CompleteBackColour;
                        this.btnCalculate.Text = "Sizing Complete";
                    }
                    else
                    {
                        this.btnCalculate.BackColor = globals.CompleteBackColour;
                        this.tsContracted.BackColor = globals.CompleteBackColour;
                        this.btnCalculate.Text = "Rating Complete";
                    }
                }
                else
                {
                    this.btnCalculate.BackColor = globals.TableHeaderBackColour;
                    this.tsContracted.BackColor = globals.TableHeaderBackColour;
                    this.btnCalculate.Text = "Click To Calculate";
                }
                // eError and eAbort share the same colour; levels not listed leave the colour as
                // it was.
                switch (this._caseObj.MaxErrorLevel)
                {
                    case fswErrorEnum.eNone:
                        this.errorManager.BackColor = globals.NoErrorColour;
                        break;
                    case fswErrorEnum.eInfo:
                        this.errorManager.BackColor = globals.OkColour;
                        break;
                    case fswErrorEnum.eWarning:
                        this.errorManager.BackColor = globals.WarningColour;
                        break;
                    case fswErrorEnum.eError:
                        this.errorManager.BackColor = globals.ErrorColour;
                        break;
                    case fswErrorEnum.eAbort:
                        this.errorManager.BackColor = globals.ErrorColour;
                        break;
                    case fswErrorEnum.eTerminal:
                        this.errorManager.BackColor = globals.FatalColour;
                        break;

                }
            }
        }

        /// <summary>
        /// True for keys or node names starting "Cas", "Cal" or "Com". This matches both the fixed
        /// objects and the designer node names CaseSummary, CalculationOptions and
        /// ComponentManagement, so it works on either.
        /// </summary>
        public Boolean IsFixed( String ObjKey) 
        {
            String objType = ObjKey.Substring(0,3);
            if (( objType == "Cas" ) || ( objType == "Cal" )  || ( objType == "Com" )) return true;
            else return false;
        }
        /// <summary>
        /// A space after the first character marks an individual object, as in a key such as "Stack
        /// 2", where IndexOf returns 5. Category names like "Stack" have no space and count as
        /// collections, as does a key with a leading space.
        /// </summary>
        public Boolean IsCollection(String ObjKey)
        {
            if (ObjKey.IndexOf(" ") > 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Fluid, Environment, Stack and Tip categories are treated as needed. UpdateParentTreeNode
        /// flags them with the stop icon even when they have no active members.
        /// </summary>
        public Boolean IsRequiredItem(String ObjKey)
        {

            String objType = ObjKey.Substring(0, 3);
            if ((objType == "Flu") || (objType == "Env") ||
                (objType == "Sta") || (objType == "Tip"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Takes the object type from the selected node. For an object node such as "Stack 2" it is
        /// the text before the space, "Stack"; for a category node it is the whole name. A null
        /// result from AddObject means nothing was created, and the handler returns.
        /// </summary>
        private void add_Click(Object Sender, EventArgs E)
        {
            if (!this.IsFixed(this.treeView1.SelectedNode.Name))
            {
                String objType;
                Int32 pos = this.treeView1.SelectedNode.Name.IndexOf(" ");
                if (pos < 0)
                {
                    objType = this.treeView1.SelectedNode.Name;
                }
                else
                {
                    objType = this.treeView1.SelectedNode.Name.Substring(0, pos);
                }
                fswObj o = this._caseObj.AddObject(objType);
                if (o == null) return;
                // The new editor is cascaded and embedded in the right panel, then brought in
                // front of any other editor.
                Form f = (Form)o.ViewData();
                this.RelocateForm(f);
                f.TopLevel = false;
                this.splitContainer2.Panel2.Controls.Add(f);
                f.BringToFront();

            }
        }

        /// <summary>
        /// Copies the object whose key is the selected node's name. UpdateView refreshes the copy's
        /// tree node and menu entry wherever they already exist, and the copy's editor is then
        /// embedded like a new object's.
        /// </summary>
        private void copy_Click(Object Sender, EventArgs E)
        {
            if (!this.IsFixed(this.treeView1.SelectedNode.Name))
            {
                fswObj o = this._caseObj.CopyObject(this.treeView1.SelectedNode.Name);
                if (o != null)
                {
                    this.UpdateView(o);
                    Form f = (Form)o.ViewData();
                    this.RelocateForm(f);
                    f.TopLevel = false;
                    this.splitContainer2.Panel2.Controls.Add(f);
                    f.BringToFront();
                }

            }
        }

        /// <summary>
        /// Opens the selected node's editor. It is relocated only on first embedding, so reopening
        /// keeps its place. Untagged category nodes do nothing.
        /// </summary>
        private void view_Click(Object sender, EventArgs e)
        {
            if (this.treeView1.SelectedNode.Tag != null)
            {
                Form f = (Form)((fswObj)this.treeView1.SelectedNode.Tag).ViewData();
                if (!this.splitContainer2.Panel2.Contains(f))
                {
                    this.RelocateForm(f);
                    f.TopLevel = false;
                    this.splitContainer2.Panel2.Controls.Add(f);
                }
                f.BringToFront();
                f.Focus();
            }
        }

        private void delete_Click(Object sender, EventArgs e)
        {
            // The root and category nodes cannot be deleted; only nodes below a category are
            // passed on.
            if (this.treeView1.SelectedNode.Parent == null || this.treeView1.SelectedNode.Parent.Name == "CaseSummary")
            {
                return;
            }
            if (this.treeView1.SelectedNode.Tag != null)
            {
                ((fswObj)this.treeView1.SelectedNode.Tag).Delete();
            }
        }


        /// <summary>
        /// Only individual, non-fixed objects can be activated or ignored; collection and fixed
        /// tags are skipped.
        /// </summary>
        private void activate_Click(Object sender, EventArgs e)
        {
            if (this.treeView1.SelectedNode.Tag != null)
            {
                fswObj o = (fswObj)this.treeView1.SelectedNode.Tag;
                if (!this.IsFixed(o.Key) && !this.IsCollection(o.Key) )
                {
                    o.Activate();
                }
            }
        }

        private void ignore_Click(Object sender, EventArgs e)
        {
            if (this.treeView1.SelectedNode.Tag != null)
            {
                fswObj o = (fswObj)this.treeView1.SelectedNode.Tag;
                if (!this.IsFixed(o.Key) && !this.IsCollection(o.Key))
                {
                    o.Ignore();
                }
            }
        }

        /// <summary>
        /// Each add-menu handler passes AddObject the same type name used for the matching category
        /// node, then embeds the new editor like add_Click.
        /// </summary>
        private void menuAddFluid_Click(object sender, EventArgs e)
        {
            Form f = (Form)this._caseObj.AddObject("Fluid").ViewData();
            RelocateForm(f);
            f.TopLevel = false;
            this.splitContainer2.Panel2.Controls.Add(f);
            f.BringToFront();
        }

        private void menuAddEnvironment_Click(object sender, EventArgs e)
        {
            Form f = (Form)this._caseObj.AddObject("Environment").ViewData();
            RelocateForm(f);
            f.TopLevel = false;
            this.splitContainer2.Panel2.Controls.Add(f);
            f.BringToFront();
        }

        private void menuAddStack_Click(object sender, EventArgs e)
        {
            Form f = (Form)this._caseObj.AddObject("Stack").ViewData();
            RelocateForm(f);
            f.TopLevel = false;
            this.splitContainer2.Panel2.Controls.Add(f);
            f.BringToFront();
        }

        private void menuAddTip_Click(object sender, EventArgs e)
        {
            Form f = (Form)this._caseObj.AddObject("Tip").ViewData();
            RelocateForm(f);
            f.TopLevel = false;
            this.splitContainer2.Panel2.Controls.Add(f);
            f.BringToFront();
        }

        private void menuAddRPoint_Click(object sender, EventArgs e)
        {
            Form f = (Form)this._caseObj.AddObject("Point").ViewData();
            RelocateForm(f);
            f.TopLevel = false;
            this.splitContainer2.Panel2.Controls.Add(f);
            f.BringToFront();
        }

        private void menuAddRGrid_Click(object sender, EventArgs e)
        {
            Form f = (Form)this._caseObj.AddObject("Grid").ViewData();
            RelocateForm(f);
            f.TopLevel = false;
            this.splitContainer2.Panel2.Controls.Add(f);
            f.BringToFront();
        }

        private void menuAddShield_Click(object sender, EventArgs e)
        {
            Form f = (Form)this._caseObj.AddObject("Shield").ViewData();
            RelocateForm(f);
            f.TopLevel = false;
            this.splitContainer2.Panel2.Controls.Add(f);
            f.BringToFront();
        }

        private void menuAddAssistFluid_Click(object sender, EventArgs e)
        {
            Form f = (Form)this._caseObj.AddObject("AssistFluid").ViewData();
            RelocateForm(f);
            f.TopLevel = false;
            this.splitContainer2.Panel2.Controls.Add(f);
            f.BringToFront();
        }

        private void mnuAddDispersion_Click(object sender, EventArgs e)
        {
            Form f = (Form)this._caseObj.AddObject("Dispersion").ViewData();
            RelocateForm(f);
            f.TopLevel = false;
            this.splitContainer2.Panel2.Controls.Add(f);
            f.BringToFront();
        }

        private void mnuAddKODrum_Click(object sender, EventArgs e)
        {
            Form f = (Form)this._caseObj.AddObject("KODrum").ViewData();
            RelocateForm(f);
            f.TopLevel = false;
            this.splitContainer2.Panel2.Controls.Add(f);
            f.BringToFront();
        }

        private void mnuAddSealDrum_Click(object sender, EventArgs e)
        {
            {
                Form f = (Form)this._caseObj.AddObject("SealDrum").ViewData();
                RelocateForm(f);
                f.TopLevel = false;
                splitContainer2.Panel2.Controls.Add(f);
                f.BringToFront();
            }
        }

        private void mnuAddNote_Click(object sender, EventArgs e)
        {
            // Here TopLevel is cleared before relocating. RelocateForm reads only sizes and the
            // panel's count, so the order does not change the result.
            Form f = (Form)this._caseObj.AddObject("Note").ViewData();
            f.TopLevel = false;
            this.RelocateForm(f);
            this.splitContainer2.Panel2.Controls.Add(f);
            f.BringToFront();
        }

        private void mnuAddCaseStudy_Click(object sender, EventArgs e)
        {
            Form f = (Form)this._caseObj.AddObject("Study").ViewData();
            f.TopLevel = false;
            this.RelocateForm(f);
            this.splitContainer2.Panel2.Controls.Add(f);
            f.BringToFront();
        }


        /// <summary>
        /// The distance is raised before the minimum so that SplitterDistance is never below
        /// Panel1MinSize at the moment either is assigned.
        /// </summary>
        private void tsbtnMaximiseSummary_Click(object sender, EventArgs e)
        {
            this._minimized = false;
            this.splitContainer2.SplitterDistance = this._sumWidth;
            this.splitContainer2.Panel1MinSize = this._sumWidth;
            this.tsExpanded.Visible = true;
            this.tsContracted.Visible = false;
            this.treeView1.Visible = true;
            this.view.Visible = true;
            this.activate.Visible = true;
            this.add.Visible = true;
            this.btnCalculate.Visible = true;
        }

        /// <summary>
        /// The minimum is lowered before the distance for the same reason as in expand. Delete,
        /// Ignore and Copy are not hidden; they sit past the narrow panel edge.
        /// </summary>
        private void tsbtnMinimiseSummary_Click(object sender, EventArgs e)
        {
            this._minimized = true;
            this.splitContainer2.Panel1MinSize = this._minWidth;
            this.splitContainer2.SplitterDistance = this._minWidth;
            this.tsExpanded.Visible = false;
            this.tsContracted.Visible = true;
            this.treeView1.Visible = false;
            this.view.Visible = false;
            this.activate.Visible = false;
            this.add.Visible = false;
            this.btnCalculate.Visible = false;
        }

        public void tsbtnSaveAs_Click(object sender, EventArgs e)
        {
            this.SaveAs();
        }

        /// <summary>
        /// Saves under a name chosen by the user. Only a successful SaveCase updates the title and
        /// logs. Any exception shows a message box instead of propagating, and the dialog is
        /// disposed either way.
        /// </summary>
        public void SaveAs()
        {
            SaveFileDialog SDlg = new SaveFileDialog();
            try
            {
                SDlg.InitialDirectory = fswFlaresim.UserFolderPath;
                SDlg.RestoreDirectory = true;
                SDlg.Filter = "Flaresim XML (*.fsw)|*.fsw|XML (*.xml)|*.xml";
                SDlg.OverwritePrompt = true;
                DialogResult res = SDlg.ShowDialog(this);
                if (res == DialogResult.OK)
                {
                    String FilePath = SDlg.FileName;
                    if (this._caseObj.SaveCase(FilePath))
                    {
                        this.Text = this._caseObj.FullName;
                        this.actionManager.Items.Add(String.Format("{0} : Saved {1}", DateTime.Now.ToString("t"), this._caseObj.FullName));
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("Unexpected Error Saving File: {0}", ex.Message), "Error", MessageBoxButtons.OK);
            }
            finally
            {
                SDlg.Dispose();
                SDlg = null;
            }
        }

        /// <summary>
        /// Opens the graphic report window modally on this case.
        /// </summary>
        public void tsbtnGraphicReports_Click(object sender, EventArgs e)
        {
            FlaresimImage.viewOutputGReport2 f = new FlaresimImage.viewOutputGReport2(this._caseObj);

            f.ShowDialog();

        }

        public void tsbtnPrintCase_Click(object sender, EventArgs e)
        {
            this._caseObj.AddNewReport();
        }

        /// <summary>
        /// A new case has no file path yet, so it goes through Save As; otherwise it saves over its
        /// current path.
        /// </summary>
        public void tsbtnSaveCase_Click(object sender, EventArgs e)
        {
            if (this._caseObj.NewCase)
            {
                this.tsbtnSaveAs_Click(sender, e);
                return;
            }
            if (this._caseObj.SaveCase(this._caseObj.FullName))
            {
                this.actionManager.Items.Add(String.Format("{0} : Saved {1}", DateTime.Now.ToString("t"), this._caseObj.FullName));
            }
        }

        /// <summary>
        /// Saves the case first, through Save As for a new case, then attempts the zip from the
        /// case's current path.
        /// </summary>
        public void SaveCaseZip(Object sender, EventArgs e)
        {

            if (this._caseObj.NewCase)
            {
                this.tsbtnSaveAs_Click(sender, e);
            }
            else
            {
                this._caseObj.SaveCase(this._caseObj.FullName);
            }
            if (this._caseObj.SaveCaseZip(this._caseObj.FullName))
            {
                // The logged zip name is the case path with its extension changed, e.g. Plant.fsw
                // becomes Plant.zip.
                String t = System.IO.Path.ChangeExtension(this._caseObj.FullName, ".zip");
                this.actionManager.Items.Add(String.Format("{0} : Saved {1}", DateTime.Now.ToString("t"), t));

            }

        }


        /// <summary>
        /// Keeps both message lists 10 pixels shorter than the bottom panel as it resizes.
        /// </summary>
        private void splitContainer1_Panel2_Resize(object sender, EventArgs e)
        {
            this.actionManager.Height = this.splitContainer1.Panel2.Height - 10;
            this.errorManager.Height = this.splitContainer1.Panel2.Height - 10;
        }

        /// <summary>
        /// In expanded mode the splitter can be widened but not narrowed below the summary width.
        /// For example, with a width of 220, a drag to 150 snaps back to 220 and a drag to 400
        /// stays. In contracted mode it is pinned.
        /// </summary>
        private void splitContainer2_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (!this._minimized)
            {
                this.splitContainer2.SplitterDistance = (this.splitContainer2.SplitterDistance < this._sumWidth) ? this._sumWidth : this.splitContainer2.SplitterDistance;
            }
            else
            {
                this.splitContainer2.SplitterDistance = this._minWidth;
            }
        }

        /// <summary>
        /// Updates the action buttons for the selected object and brings its editor forward if one
        /// is already open. Untagged nodes allow only Add.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (this.treeView1.SelectedNode.Tag != null)
            {
                fswObj o = (fswObj)this.treeView1.SelectedNode.Tag;
                this.UpdateButtonStatus(o);
                Form f = (Form)o.GetView();
                if (f != null)
                {
                    f.BringToFront();
                }
                
            }
            else
            {
                this.add.Enabled = true;
                this.delete.Enabled = false;
                this.ignore.Enabled = false;
                this.activate.Enabled = false;
                this.btnCopy.Enabled = false;
            }
        }

        /// <summary>
        /// Fixed objects allow nothing; collections allow only Add. Fluids, assist fluids and notes
        /// can be copied and deleted but not activated or ignored. All other objects allow every
        /// action.
        /// </summary>
        private void UpdateButtonStatus(fswObj Sender)
        {
            if (this.IsFixed(Sender.Key))
            {
                this.add.Enabled = false;
                this.delete.Enabled = false;
                this.ignore.Enabled = false;
                this.activate.Enabled = false;
                this.btnCopy.Enabled = false;

            }
            else if (this.IsCollection(Sender.Key))
            {
                this.add.Enabled = true;
                this.delete.Enabled = false;
                this.ignore.Enabled = false;
                this.activate.Enabled = false;
                this.btnCopy.Enabled = false;
            }
            else if (Sender.GetType() == Type.GetType("Flaresim.fswAssistFluid") ||
                     Sender.GetType() == Type.GetType("Flaresim.fswFluid") ||
                     Sender.GetType() == Type.GetType("Flaresim.fswNote"))
            {
                this.add.Enabled = true;
                this.delete.Enabled = true;
                this.ignore.Enabled = false;
                this.activate.Enabled = false;
                this.btnCopy.Enabled = true;
            }
            else
            {
                this.add.Enabled = true;
                this.delete.Enabled = true;
                this.ignore.Enabled = true;
                this.activate.Enabled = true;
                this.btnCopy.Enabled = true;
            }
        }



        private void treeView1_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking a node opens it, as the View button does.
            this.view_Click(sender, e);
        }

        /// <summary>
        /// Selecting the new line scrolls the list to it; clearing the selection afterwards leaves
        /// no highlight.
        /// </summary>
        public void AddErrorMessage(String Message)
        {
            this.errorManager.SelectedIndex = this.errorManager.Items.Add(Message);
            this.errorManager.SelectedIndex = -1;
        }
        public void AddActionMessage(String Message)
        {
            this.actionManager.SelectedIndex = this.actionManager.Items.Add(Message);
            this.actionManager.SelectedIndex = -1;
        }

        /// <summary>
        /// Sets the range before resetting Value, so the bar starts empty for a run of Val steps.
        /// </summary>
        public void SetProgressCount(Int32 Val)
        {
            this.pbCalcProgress.Maximum = Val;
            this.pbCalcProgress.Value = 0;
        }
        /// <summary>
        /// Wraps instead of exceeding Maximum. With a Maximum of 3 the values go 0, 1, 2, 3, 0.
        /// </summary>
        public void IncrementProgress()
        {
            if (this.pbCalcProgress.Value == this.pbCalcProgress.Maximum)
            {
                this.pbCalcProgress.Value = 0;
            }
            else
            {
                this.pbCalcProgress.Value += 1;
            }
        }

        /// <summary>
        /// Swaps the calculate button for the abort buttons and progress bar, locks editing, and
        /// runs the calculation. The same restore steps run whether Calculate returns or throws.
        /// Any exception is swallowed, and the status colours are not refreshed here.
        /// </summary>
        private void btnCalculate_Click(object sender, EventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = btnCalculate;
                this.btnCalculate.Enabled = false;
                this.btnCalculate.Visible = false;
                this.tsbtnVerticalCalc.Enabled = false;
                this.tsbtnAbort.Enabled = true;
                this.tsbtnAbort.Visible = true;
                this.tsbtnVerticalAbort.Enabled = true;
                this.tsbtnVerticalAbort.Visible = true;
                this.pbCalcProgress.Visible = true;
                this.DisableEdit();

                // The argument passed is false.
                this._caseObj.Calculate(false); 

                this.EnableEdit();
                this.btnCalculate.Enabled = true;
                this.btnCalculate.Visible = true;
                this.tsbtnVerticalCalc.Enabled = true;
                this.tsbtnAbort.Enabled = false;
                this.tsbtnAbort.Visible = false;
                this.tsbtnVerticalAbort.Enabled = false;
                this.tsbtnVerticalAbort.Visible = false;
                this.pbCalcProgress.Visible = false;
            }
            catch (Exception)
            {
                this.EnableEdit();
                this.btnCalculate.Enabled = true;
                this.btnCalculate.Visible = true;
                this.tsbtnVerticalCalc.Enabled = true;
                this.tsbtnAbort.Enabled = false;
                this.tsbtnAbort.Visible = false;
                this.tsbtnVerticalAbort.Enabled = false;
                this.tsbtnVerticalAbort.Visible = false;
                this.pbCalcProgress.Visible = false;
            }

        }

        /// <summary>
        /// Disables every control that could change the case's objects while a calculation runs.
        /// </summary>
        private void DisableEdit()
        {
            this.add.Enabled = false;
            this.delete.Enabled = false;
            this.activate.Enabled = false;
            this.ignore.Enabled = false;
            this.btnCopy.Enabled = false;
            this.tsbtnAddObject.Enabled = false;
            this.tsbtnVerticalAddObject.Enabled = false;
        }
        /// <summary>
        /// Re-enables the edit controls and appends a blank line to the error list, separating each
        /// run's messages from the next.
        /// </summary>
        private void EnableEdit()
        {
            this.add.Enabled = true;
            this.delete.Enabled = true;
            this.activate.Enabled = true;
            this.ignore.Enabled = true;
            this.btnCopy.Enabled = true;
            this.tsbtnAddObject.Enabled = true;
            this.tsbtnVerticalAddObject.Enabled = true;
            this.errorManager.SelectedIndex = this.errorManager.Items.Add(" ");
            this.errorManager.SelectedIndex = -1;
        }

        /// <summary>
        /// Embeds a tool form at its own position, without cascading and without changing the
        /// summary mode.
        /// </summary>
        public void AddToolBox(Form TheForm)
        {
            TheForm.TopLevel = false;
            this.splitContainer2.Panel2.Controls.Add(TheForm);
            TheForm.BringToFront();
        }

        public void RemoveToolBox(Form TheForm)
        {
            if ( TheForm != null )
            {
                if (this.splitContainer2.Panel2.Contains(TheForm))
                {
                    this.splitContainer2.Panel2.Controls.Remove(TheForm);
                }
            }
        }

        /// <summary>
        /// Shared handler for every view-menu entry; the clicked entry's Tag is the object to open.
        /// </summary>
        private void ViewSelectedObject(Object sender, EventArgs e)
        {
            fswObj o = (fswObj)((ToolStripMenuItem)sender).Tag;
            Form f = (Form)o.ViewData();
            if (!this.splitContainer2.Panel2.Contains(f))
            {
                this.RelocateForm(f);
                f.TopLevel = false;
                this.splitContainer2.Panel2.Controls.Add(f);
            }
            f.BringToFront();
            f.Focus();
        }


        /// <summary>
        /// Rebuilds the view menu from scratch: the three fixed entries first, then one entry per
        /// object in category order. Each object entry's text is then rewritten by
        /// UpdateViewMenuItem from the key's type part. Case studies get no entry.
        /// </summary>
        public void BuildViewMenu()
        {
            this.cmsOpenObject.Items.Clear();
            EventHandler f = new EventHandler(this.ViewSelectedObject);
            ToolStripMenuItem item = new ToolStripMenuItem("Case Summary", null, f);
            item.Tag = this._caseObj.CaseSummary;
            this.cmsOpenObject.Items.Add(item);
            item = new ToolStripMenuItem("Calculation Options", null, f);
            item.Tag = this._caseObj.CalcOptions;
            this.cmsOpenObject.Items.Add(item);
            item = new ToolStripMenuItem("Component Manager", null, f);
            item.Tag = this._caseObj.Components;
            this.cmsOpenObject.Items.Add(item);
            foreach (fswFluid o in this._caseObj.Fluids)
            {
                ToolStripMenuItem i = new ToolStripMenuItem("Fluid: " + o.Name, null, f);
                i.Tag = o;
                this.cmsOpenObject.Items.Add(i);
                // Replaces the label just set with "<key type>: <name>" and sets the state icon.
                UpdateViewMenuItem(o);
            }
            foreach (fswEnvironment o in this._caseObj.Environments)
            {
                ToolStripMenuItem i = new ToolStripMenuItem("Env: " + o.Name, null, f);
                i.Tag = o;
                this.cmsOpenObject.Items.Add(i);
                UpdateViewMenuItem(o);
            }
            foreach (fswStack o in this._caseObj.Stacks)
            {
                ToolStripMenuItem i = new ToolStripMenuItem("Stack: " + o.Name, null, f);
                i.Tag = o;
                this.cmsOpenObject.Items.Add(i);
                UpdateViewMenuItem(o);
            }
            foreach (fswTip o in this._caseObj.Tips)
            {
                ToolStripMenuItem i = new ToolStripMenuItem("Tip: " + o.Name, null, f);
                i.Tag = o;
                this.cmsOpenObject.Items.Add(i);
                UpdateViewMenuItem(o);
            }

            foreach (fswAssistFluid o in this._caseObj.AssistFluids)
            {
                ToolStripMenuItem i = new ToolStripMenuItem("AssistFluid: " + o.Name, null, f);
                i.Tag = o;
                this.cmsOpenObject.Items.Add(i);
                UpdateViewMenuItem(o);
            }
            foreach (fswRPoint o in this._caseObj.RPoints)
            {
                ToolStripMenuItem i = new ToolStripMenuItem("Point: " + o.Name, null, f);
                i.Tag = o;
                this.cmsOpenObject.Items.Add(i);
                UpdateViewMenuItem(o);
            }
            foreach (fswRGrid o in this._caseObj.RGrids)
            {
                ToolStripMenuItem i = new ToolStripMenuItem("Grid: " + o.Name, null, f);
                i.Tag = o;
                this.cmsOpenObject.Items.Add(i);
                UpdateViewMenuItem(o);
            }
            foreach (fswShield o in this._caseObj.Shields)
            {
                ToolStripMenuItem i = new ToolStripMenuItem("Shield: " + o.Name, null, f);
                i.Tag = o;
                this.cmsOpenObject.Items.Add(i);
                UpdateViewMenuItem(o);
            }
            foreach (fswGDisp o in this._caseObj.GDispersions)
            {
                ToolStripMenuItem i = new ToolStripMenuItem("Dispersion: " + o.Name, null, f);
                i.Tag = o;
                this.cmsOpenObject.Items.Add(i);
                UpdateViewMenuItem(o);
            }
            foreach (fswKODrum o in this._caseObj.KODrums)
            {
                ToolStripMenuItem i = new ToolStripMenuItem("KODrum: " + o.Name, null, f);
                i.Tag = o;
                this.cmsOpenObject.Items.Add(i);
                UpdateViewMenuItem(o);
            }
            foreach (fswSealDrum o in this._caseObj.SealDrums)
            {
                ToolStripMenuItem i = new ToolStripMenuItem("KODrum: " + o.Name, null, f);
                i.Tag = o;
                this.cmsOpenObject.Items.Add(i);
                UpdateViewMenuItem(o);
            }
            foreach (fswNote o in this._caseObj.Notes)
            {
                ToolStripMenuItem i = new ToolStripMenuItem("Note: " + o.Name, null, f);
                i.Tag = o;
                this.cmsOpenObject.Items.Add(i);
                UpdateViewMenuItem(o);
            }
        }
        /// <summary>
        /// Finds the menu entry tagged with the object, then sets its label from the key's text
        /// before the first space and its icon by the same rules as the tree. Only keys containing
        /// a space work here, because IndexOf's -1 would make Substring throw. UpdateView keeps
        /// fixed objects out.
        /// </summary>
        private void UpdateViewMenuItem(fswObj TheObj)
        {
            foreach (ToolStripMenuItem item in this.cmsOpenObject.Items)
            {
                if (item.Tag == TheObj)
                {
                    String objType = TheObj.Key.Substring(0, TheObj.Key.IndexOf(" "));
                    item.Text = objType + ": " + TheObj.Name;
                    if (!TheObj.IsActive)
                    {
                        item.ImageIndex = 6;
                    }
                    else if (TheObj.IsReady())
                    {
                        item.ImageIndex = 4;
                    }
                    else
                    {
                        item.ImageIndex = 3;
                    }
                    break;
                }
            }
        }
        /// <summary>
        /// The entry is found first and removed after the loop, since removing from Items inside
        /// the foreach would invalidate the enumeration.
        /// </summary>
        private void RemoveViewMenuItem(fswObj TheObj)
        {
            ToolStripMenuItem RemoveItem = null;
            foreach (ToolStripMenuItem item in this.cmsOpenObject.Items)
            {
                if (item.Tag == TheObj)
                {
                    RemoveItem = item;
                    break;
                }
            }
            if (RemoveItem != null)
            {
                this.cmsOpenObject.Items.Remove(RemoveItem);
            }
        }

        /// <summary>
        /// Asks to save an unsaved case. Cancel, or dismissing the save dialog, stops the close and
        /// sets the application-wide CloseCancel flag. Yes saves to the chosen path. No clears
        /// IsDirty so that later checks treat the case as clean.
        /// </summary>
        private void viewCase_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this._caseObj.IsDirty)
            {
                DialogResult res = MessageBox.Show(
                    String.Format("Save file?\n{0}", this._caseObj.FullName),
                    "Save before closing",
                    MessageBoxButtons.YesNoCancel);
                if (res == DialogResult.Cancel)
                {
                    fswFlaresim.CloseCancel = true;
                    e.Cancel = true;
                }
                else if (res == DialogResult.Yes)
                {
                    SaveFileDialog SDlg = new SaveFileDialog();
                    SDlg.InitialDirectory = fswFlaresim.UserFolderPath;
                    SDlg.RestoreDirectory = true;
                    SDlg.Filter = "Flaresim XML (*.fsw)|*.fsw|XML (*.xml)|*.xml";
                    // An existing case pre-fills its name and skips the overwrite prompt, since
                    // overwriting its own file is expected.
                    if (!this._caseObj.NewCase)
                    {
                        SDlg.FileName = this._caseObj.Name;
                        SDlg.OverwritePrompt = false;
                    }
                    else
                    {
                        SDlg.OverwritePrompt = true;
                    }
                    if (SDlg.ShowDialog() == DialogResult.OK)
                    {
                        String FilePath = SDlg.FileName;
                        this._caseObj.SaveCase(FilePath);
                    }
                    else
                    {
                        fswFlaresim.CloseCancel = true;
                        e.Cancel = true;
                    }
                }
                else
                {
                    this._caseObj.IsDirty = false;
                }
            }
        }

        /// <summary>
        /// After the window is gone, the case is deleted and the reference dropped, so no handler
        /// can reach it again.
        /// </summary>
        private void viewCase_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this._caseObj != null)
            {
                this._caseObj.Delete(true);
            }
            this._caseObj = null;
        }

        private void pmiClearErrors_Click(object sender, EventArgs e)
        {
            this.errorManager.Items.Clear();
        }

        private void pmiSaveErrors_Click(object sender, EventArgs e)
        {
            // Hands the error list to the shared save helper.
            generics.SaveItems(this.errorManager);
        }

        private void pmiClearAction_Click(object sender, EventArgs e)
        {
            this.actionManager.Items.Clear();
        }

        private void pmiSaveActions_Click(object sender, EventArgs e)
        {
            // Same helper, applied to the action list.
            generics.SaveItems(this.actionManager);
        }

        /// <summary>
        /// Sets the case's KillCalcs flag; the horizontal abort button below does the same.
        /// </summary>
        private void tsbtnVerticalAbort_Click(object sender, EventArgs e)
        {
            this._caseObj.KillCalcs = true;
        }

        private void tsbtnAbort_Click(object sender, EventArgs e)
        {
            this._caseObj.KillCalcs = true;
        }
    }
}
