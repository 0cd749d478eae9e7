using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace DSMReferenceApp
{
	/// <summary>
	/// The main window: opens, shows, edits, sequences, clusters and saves a DSM project.
	/// </summary>
	public partial class frmMain : Form
	{
		private DSMProject _Project;
		/// <summary>
		/// The file the project was opened from or last saved to, or null.
		/// </summary>
		private string _FileName;

		/// <summary>
		/// Asks the user for a line of text: an InputBox unless replaced.
		/// </summary>
		internal Func<string, string> AskText = prompt => Interaction.InputBox(prompt, "DSM", "", -1, -1);
		/// <summary>
		/// Tells or asks the user something: a message box unless replaced.
		/// </summary>
		internal Func<string, MessageBoxButtons, DialogResult> AskUser = (text, buttons) => MessageBox.Show(text, "DSM", buttons);
		/// <summary>
		/// Asks for a file name through a dialog, or gives null when cancelled.
		/// </summary>
		internal Func<FileDialog, string> AskFile = dialog => dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;

		public frmMain()
		{
			InitializeComponent();
			uDSMGrid1.Reversed = mnuReversed.Checked;
			uDSMAttrGrid1.Reversed = mnuReversed.Checked;
			SetProject(new DSMProject());
		}

		/// <summary>
		/// The project shown; setting it hands it to every view.
		/// </summary>
		public DSMProject Project
		{
			get { return _Project; }
			set { SetProject(value); }
		}

		private void SetProject(DSMProject project)
		{
			_Project = project;
			RefreshViews();
		}

		/// <summary>
		/// Shows the project again in every view, the caption and the sequence list.
		/// </summary>
		private void RefreshViews()
		{
			uDSMGrid1.Project = _Project;
			uDSMAttrGrid1.Project = _Project;
			uDMMGrid1.Project = _Project;
			uDSMGraph1.Project = _Project;
			Text = "DSM - " + _Project.Title;
			cboSequences.Items.Clear();
			foreach (ISequence seq in _Project.Sequences)
				cboSequences.Items.Add(seq.Name);
			if (cboSequences.Items.Count > 0)
				cboSequences.SelectedIndex = 0;
		}

		#region File

		/// <summary>
		/// Reads a model file into a new project; on an error the code is shown and the old project stays.
		/// </summary>
		public int OpenFile(string filename)
		{
			DSMProject project = new DSMProject();
			int code = project.ReadFile(filename);
			if (code != 0)
			{
				AskUser("Could not read " + filename + " (error " + code + ").", MessageBoxButtons.OK);
				return code;
			}
			_FileName = filename;
			SetProject(project);
			return 0;
		}

		/// <summary>
		/// Offers to save unsaved changes; false when the user cancels.
		/// </summary>
		private bool ConfirmSave()
		{
			if (!_Project.Updated)
				return true;
			DialogResult answer = AskUser("Save the changes to the model?", MessageBoxButtons.YesNoCancel);
			if (answer == DialogResult.Yes)
				return Save(_FileName);
			return answer == DialogResult.No;
		}

		/// <summary>
		/// Writes the project to filename, asking for a name when there is none; false when cancelled.
		/// </summary>
		private bool Save(string filename)
		{
			if (filename == null)
				filename = AskFile(saveFileDialog1);
			if (filename == null)
				return false;
			_Project.WriteFile(filename);
			_FileName = filename;
			return true;
		}

		private void mnuOpen_Click(object sender, EventArgs e)
		{
			if (!ConfirmSave())
				return;
			string filename = AskFile(openFileDialog1);
			if (filename != null)
				OpenFile(filename);
		}

		private void mnuSave_Click(object sender, EventArgs e)
		{
			Save(_FileName);
		}

		private void mnuSaveAs_Click(object sender, EventArgs e)
		{
			Save(null);
		}

		private void mnuExport_Click(object sender, EventArgs e)
		{
			string filename = AskFile(exportFileDialog1);
			if (filename != null)
				_Project.Export(filename);
		}

		private void mnuExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!ConfirmSave())
				e.Cancel = true;
		}

		#endregion

		#region Edit

		private void mnuAddElement_Click(object sender, EventArgs e)
		{
			string name = AskText("Name of the new element:");
			if (string.IsNullOrEmpty(name))
				return;
			BaseElement el = new BaseElement();
			el.Name = name;
			el.Weight = 1;
			_Project.AddElement(el);
			el.Sequence = _Project.Count;
			RefreshViews();
		}

		private void mnuRemoveElement_Click(object sender, EventArgs e)
		{
			int id;
			if (!int.TryParse(AskText("ID of the element to remove:"), out id) || id < 1 || id > _Project.Count)
				return;
			_Project.RemoveAt(id - 1);
			_Project.UpdateDomain();
			RefreshViews();
		}

		private void mnuAddAttribute_Click(object sender, EventArgs e)
		{
			string name = AskText("Name of the new attribute:");
			if (string.IsNullOrEmpty(name))
				return;
			ElementAttribute attr = new ElementAttribute();
			attr.Name = name;
			_Project.AddAttribute(attr);
			_Project.UpdateDomain();
			RefreshViews();
		}

		private void mnuRemoveAttribute_Click(object sender, EventArgs e)
		{
			string id = AskText("ID letters of the attribute to remove:");
			for (int i = 0; i < _Project.Attributes.Count; i++)
			{
				if (string.Equals(_Project.Attributes[i].ID, id, StringComparison.OrdinalIgnoreCase))
				{
					_Project.RemoveAttributeAt(i);
					_Project.SetIndices();
					_Project.UpdateDomain();
					RefreshViews();
					return;
				}
			}
		}

		private void mnuClearAttributes_Click(object sender, EventArgs e)
		{
			_Project.ClearAttributes();
			_Project.Updated = true;
			RefreshViews();
		}

		#endregion

		#region Sequence

		private void mnuOriginalOrder_Click(object sender, EventArgs e)
		{
			_Project.OrignialSequence();
			RefreshViews();
		}

		private void mnuRandomOrder_Click(object sender, EventArgs e)
		{
			_Project.RandomSequence();
			RefreshViews();
		}

		private void mnuSaveNewSequence_Click(object sender, EventArgs e)
		{
			string name = AskText("Name of the new sequence:");
			if (string.IsNullOrEmpty(name))
				return;
			_Project.SaveNewSequence(name);
			RefreshViews();
			cboSequences.SelectedIndex = cboSequences.Items.Count - 1;
		}

		private void mnuSaveToSequence_Click(object sender, EventArgs e)
		{
			if (cboSequences.SelectedIndex >= 0)
				_Project.SaveSequence(cboSequences.SelectedIndex);
		}

		private void mnuRestoreSequence_Click(object sender, EventArgs e)
		{
			int selected = cboSequences.SelectedIndex;
			if (selected < 0)
				return;
			_Project.RestoreSequence(selected);
			RefreshViews();
			cboSequences.SelectedIndex = selected;
		}

		private void mnuDeleteSequence_Click(object sender, EventArgs e)
		{
			if (cboSequences.SelectedIndex < 0)
				return;
			_Project.DeleteSequence(cboSequences.SelectedIndex);
			RefreshViews();
		}

		#endregion

		#region Cluster

		private void mnuMarkov_Click(object sender, EventArgs e)
		{
			Cluster(true);
		}

		private void mnuMcCormick_Click(object sender, EventArgs e)
		{
			Cluster(false);
		}

		/// <summary>
		/// Clusters the matrix of the active tab and applies the order and blocks found.
		/// </summary>
		private void Cluster(bool markov)
		{
			bool attributes = tabControl1.SelectedTab == tabAttrDSM;
			IList<IElement> items = attributes ? _Project.AttributeElements() : _Project.Elements;
			IList<IDependency> deps = attributes ? _Project.GetAttributeDependencies(true) : _Project.GetAllDependencies(true);
			int[] sequence;
			int[] clusters;
			bool settled = markov
				? new MarkovClusterCalc().Perform(items, deps, out sequence, out clusters, 5, 100)
				: new McCormickClusterCalc().Perform(items, deps, out sequence, out clusters, 5, 100);
			if (!settled)
			{
				AskUser("The clustering did not settle; the order is unchanged.", MessageBoxButtons.OK);
				return;
			}
			for (int i = 0; i < items.Count; i++)
			{
				items[i].Sequence = sequence[i];
				items[i].Block = clusters[i];
			}
			_Project.Updated = true;
			RefreshViews();
		}

		#endregion

		#region View

		private void mnuReversed_Click(object sender, EventArgs e)
		{
			uDSMGrid1.Reversed = mnuReversed.Checked;
			uDSMAttrGrid1.Reversed = mnuReversed.Checked;
		}

		private void mnuShowCritical_Click(object sender, EventArgs e)
		{
			uDSMGrid1.UpdateShowCritical(mnuShowCritical.Checked);
			uDSMAttrGrid1.UpdateShowCritical(mnuShowCritical.Checked);
		}

		private void mnuZoomIn_Click(object sender, EventArgs e)
		{
			Zoom(25);
		}

		private void mnuZoomOut_Click(object sender, EventArgs e)
		{
			if (uDSMGrid1.Scale > 25)
				Zoom(-25);
		}

		private void Zoom(float step)
		{
			uDSMGrid1.Scale += step;
			uDSMAttrGrid1.Scale += step;
			uDMMGrid1.Scale += step;
		}

		#endregion

		private void uDSMGraph1_ElementActivated(object sender, ElementEventArgs e)
		{
			lblStatus.Text = e.Element.Name + " - precedents: " + e.Element.CSVPrecedents(true);
		}
	}
}
