/*
 * Drives the main window through its menu items as xUnit tests, with no real dialogs. Each test
 * builds a form whose text, file and message prompts are delegates fed from a queue of answers. It
 * then clicks menu items fetched by reflection and checks the project, the grids and any files
 * written. Answers are taken in the order the form asks for them, so each queue lists them in
 * prompt order; a queue that runs dry makes Dequeue throw InvalidOperationException. Sample models
 * come from ModelTests.Data and ModelTests.Open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DSMReferenceApp.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// Looks up a non-public instance field declared on the owner's runtime type and casts its
        /// value to T. Private fields of a base class are not found with these flags. An unknown
        /// name gives a null FieldInfo and then a NullReferenceException, so renaming a control in
        /// the form or grid breaks every test that names it.
        /// </summary>
        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Writes a private field the same way; the context-menu test uses it to fake the grid cell
        /// under the mouse.
        /// </summary>
        internal static void SetField(object owner, string name, object value)
        {
            owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(owner, value);
        }

        /// <summary>
        /// PerformClick raises the item's Click handler as if the user picked it, without opening
        /// the menu.
        /// </summary>
        private static void Click(frmMain form, string item)
        {
            Field<ToolStripItem>(form, item).PerformClick();
        }

        /// <summary>
        /// A main window whose prompts answer from the given queue and whose questions are recorded.
        /// </summary>
        private static frmMain Form(DSMProject project, Queue<string> answers, List<string> asked = null)
        {
            frmMain form = new frmMain();
            form.Project = project;
            form.AskText = prompt => answers.Dequeue();
            // An empty queued answer comes back as null, which plays the part of a cancelled file
            // dialog.
            form.AskFile = dialog =>
            {
                string answer = answers.Dequeue();
                return answer == "" ? null : answer;
            };
            // When asked is given, every message text is recorded, including plain notices.
            form.AskUser = (text, buttons) =>
            {
                asked?.Add(text);
                // An OK-only box is answered OK without taking from the queue, so error reports
                // need no queued answer. Any other box parses the next answer as a DialogResult
                // name such as "Yes", "No" or "Cancel".
                return buttons == MessageBoxButtons.OK ? DialogResult.OK : (DialogResult)Enum.Parse(typeof(DialogResult), answers.Dequeue());
            };
            return form;
        }

        [Fact]
        public void OpenAndSaveAsGoThroughTheFileMenu()
        {
            string saved = Path.GetTempFileName();
            List<string> asked = new List<string>();
            // Answers in order: No to the first question, the model to open, the Save As target,
            // then No and the broken file for the second open.
            frmMain form = Form(new DSMProject(), new Queue<string>(new[] { "No", ModelTests.Data("model.sdsm"), saved, "No", ModelTests.Data("broken.sdsm") }), asked);
            Click(form, "mnuOpen");
            Assert.Equal("Brake system", form.Project.Title);
            // Opening hands the new project to the grids as well as the form.
            Assert.Equal(5, Field<uDSMGrid>(form, "uDSMGrid1").Project.Count);
            Assert.Same(form.Project, Field<uDMMGrid>(form, "uDMMGrid1").Project);
            Assert.Contains("Brake system", form.Text);

            Click(form, "mnuSaveAs");
            // Save As writes text identical to the file that was read.
            Assert.Equal(File.ReadAllText(ModelTests.Data("model.sdsm")), File.ReadAllText(saved));

            // A broken file is reported and the open model stays.
            form.Project.Updated = true;
            // Marking the model as changed makes the second open ask first, which takes the queued
            // No.
            DSMProject before = form.Project;
            Click(form, "mnuOpen");
            Assert.Same(before, form.Project);
            // The read error code shows up in the last message, an OK box that takes no answer.
            Assert.Contains("-6", asked.Last());
            File.Delete(saved);
        }

        [Fact]
        public void UnsavedChangesAreOfferedForSaving()
        {
            string path = Path.GetTempFileName();
            File.Copy(ModelTests.Data("model.sdsm"), path, true);
            // Answers in order: Cancel and Yes for the two opens, an empty file choice, then
            // Cancel and No for the two closes.
            frmMain form = Form(new DSMProject(), new Queue<string>(new[] { "Cancel", "Yes", "", "Cancel", "No" }));
            form.OpenFile(path);
            form.Project.Updated = true;
            form.Project[0].Name = "Changed";

            // Cancel keeps the model and asks for no file.
            Click(form, "mnuOpen");
            Assert.Equal("Changed", form.Project[0].Name);
            // Yes saves to the file the model came from, then asks for the file to open.
            Click(form, "mnuOpen");
            // The save went to the file the model was opened from, and it holds the edited name,
            // while the empty file choice opened nothing.
            Assert.StartsWith("SDSM,3,0\r\nBrake system\r\n5\r\nChanged,", File.ReadAllText(path));

            form.Show();
            // Saving cleared the changed flag, so it is set again to make closing ask.
            form.Project.Updated = true;
            form.Close();
            // Cancel at the closing question keeps the window open; No at the next close lets it
            // close.
            Assert.True(form.Visible);
            form.Close();
            Assert.False(form.Visible);
            File.Delete(path);
        }

        [Fact]
        public void ExportWritesTheSortedElements()
        {
            string exported = Path.GetTempFileName();
            // The only answer is the export target, as Export asks nothing else.
            frmMain form = Form(ModelTests.Open("model.sdsm"), new Queue<string>(new[] { exported }));
            Click(form, "mnuExport");
            Assert.Equal(5, File.ReadAllLines(exported).Length);
            // Rows follow the sequence, so the first row is Concept, which has sequence 1 though
            // it sits second in the list.
            Assert.StartsWith("1,2,Concept,", File.ReadAllLines(exported)[0]);
            File.Delete(exported);
        }

        [Fact]
        public void ElementsAreAddedAndRemovedThroughTheEditMenu()
        {
            // Answers: the new element's name, an empty name, then the IDs to remove, "3" and "9".
            frmMain form = Form(ModelTests.Open("model.sdsm"), new Queue<string>(new[] { "Pad", "", "3", "9" }));
            Click(form, "mnuAddElement");
            IElement pad = form.Project[5];
            Assert.Equal("Pad", pad.Name);
            Assert.Equal(1f, pad.Weight);
            // A new element is appended with the next index and the last sequence number, 6 after
            // five elements.
            Assert.Equal(6, pad.Sequence);
            Assert.True(form.Project.Updated);
            // An empty name adds nothing.
            Click(form, "mnuAddElement");
            Assert.Equal(6, form.Project.Count);

            Click(form, "mnuRemoveElement");
            Assert.Equal(5, form.Project.Count);
            Assert.DoesNotContain(form.Project.Elements, e => e.Name == "Caliper, front");
            // Removing the caliper at index 2 shifts Pad down from index 5 to 4 and closes its
            // sequence up from 6 to 5.
            Assert.Equal(4, pad.Index);
            Assert.Equal(5, pad.Sequence);
            // Caliper carried Mechanical's link to Validation; it is gone from the attribute DSM.
            Assert.Empty(form.Project.GetAttributeDependencies(false));
            // An ID that matches nothing changes nothing.
            Click(form, "mnuRemoveElement");
            Assert.Equal(5, form.Project.Count);
        }

        [Fact]
        public void AttributesAreAddedRemovedAndClearedThroughTheEditMenu()
        {
            // Answers: the new attribute's name, then the IDs to remove, "a" and "Z".
            frmMain form = Form(ModelTests.Open("model.sdsm"), new Queue<string>(new[] { "Cost", "a", "Z" }));
            Click(form, "mnuAddAttribute");
            // The new attribute gets the next letter after A and B, and sequence 3.
            Assert.Equal("C", form.Project.Attributes[2].ID);
            Assert.Equal("Cost", form.Project.Attributes[2].Name);
            Assert.Equal(3, form.Project.Attributes[2].Sequence);

            // The lower-case "a" removes attribute A, so IDs match regardless of case; the
            // remaining attributes are re-lettered from A.
            Click(form, "mnuRemoveAttribute");
            Assert.Equal(new[] { "Validation", "Cost" }, form.Project.Attributes.Select(a => a.Name));
            Assert.Equal(new[] { "A", "B" }, form.Project.Attributes.Select(a => a.ID));
            Assert.Empty(form.Project[2].Attributes);
            Click(form, "mnuRemoveAttribute");
            Assert.Equal(2, form.Project.Attributes.Count);

            // The flag is cleared first, so the last assertion shows that clearing marks the model
            // as changed.
            form.Project.Updated = false;
            Click(form, "mnuClearAttributes");
            Assert.Empty(form.Project.Elements.SelectMany(e => e.Attributes));
            Assert.Empty(form.Project.Attributes[0].AttributeDependencies);
            Assert.True(form.Project.Updated);
        }

        [Fact]
        public void SequencesAreSetSavedRestoredAndDeletedThroughTheSequenceMenu()
        {
            string saved = Path.GetTempFileName();
            // Answers: the new sequence's name, the element ID to remove, and the Save As target.
            frmMain form = Form(ModelTests.Open("model.sdsm"), new Queue<string>(new[] { "Mine", "1", saved }));
            ToolStripComboBox sequences = Field<ToolStripComboBox>(form, "cboSequences");
            // The combo lists the sequences stored in the model file, in file order.
            Assert.Equal(new object[] { "Reviewed", "As designed" }, sequences.Items.Cast<object>());

            Click(form, "mnuOriginalOrder");
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, form.Project.Elements.Select(e => e.Sequence));
            Click(form, "mnuRandomOrder");
            // A random order is a permutation of 1 to 5.
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, form.Project.Elements.Select(e => e.Sequence).OrderBy(s => s));

            Click(form, "mnuSaveNewSequence");
            Assert.Equal("Mine", form.Project.Sequences[2].Name);
            Assert.Equal(form.Project.Elements.Select(e => e.Sequence), form.Project.Sequences[2].Order);
            // Saving a new sequence also selects it in the combo.
            Assert.Equal(2, sequences.SelectedIndex);

            sequences.SelectedIndex = 0;
            Click(form, "mnuRestoreSequence");
            Assert.Equal(new[] { 2, 1, 3, 4, 5 }, form.Project.Elements.Select(e => e.Sequence));
            // The grid sees the restored order, since it holds the same project.
            Assert.Equal(2, Field<uDSMGrid>(form, "uDSMGrid1").Project[0].Sequence);

            sequences.SelectedIndex = 1;
            // Saving to a sequence overwrites the selected one, here "As designed", with the
            // current order.
            Click(form, "mnuSaveToSequence");
            Assert.Equal(new[] { 2, 1, 3, 4, 5 }, form.Project.Sequences[1].Order);

            // Deleting removes the selected sequence from the model and the combo alike.
            Click(form, "mnuDeleteSequence");
            Assert.Equal(new[] { "Reviewed", "Mine" }, form.Project.Sequences.Select(s => s.Name));
            Assert.Equal(2, sequences.Items.Count);

            // A sequence saved before an element was removed restores, saves and reads back.
            Click(form, "mnuRemoveElement");
            sequences.SelectedIndex = 0;
            Click(form, "mnuRestoreSequence");
            Assert.Equal(new[] { 2, 1, 3, 4 }, form.Project.Elements.Select(e => e.Sequence));
            Click(form, "mnuSaveAs");
            // OpenFile returns 0 on success, and the reopened file keeps both the sequences and
            // the order.
            Assert.Equal(0, form.OpenFile(saved));
            Assert.Equal(new[] { "Reviewed", "Mine" }, form.Project.Sequences.Select(s => s.Name));
            Assert.Equal(new[] { 2, 1, 3, 4 }, form.Project.Elements.Select(e => e.Sequence));
            File.Delete(saved);
        }

        /// <summary>
        /// Six elements listed alternately from two groups of three that depend on each other.
        /// </summary>
        private static DSMProject TwoGroups()
        {
            // Even-indexed and odd-indexed elements each form a group of three, all linked to one
            // another with weight 1 and none linked across groups.
            DSMProject project = new DSMProject();
            for (int i = 0; i < 6; i++)
                project.AddElement(new BaseElement { Name = "E" + i });
            for (int i = 0; i < 6; i++)
                for (int j = 0; j < 6; j++)
                    if (i != j && i % 2 == j % 2)
                        project[i].AddDependency(project[j], 1);
            project.OrignialSequence();
            // Clearing the flag lets the clustering tests show that a run marks the model as
            // changed.
            project.Updated = false;
            return project;
        }

        [Theory]
        [InlineData("mnuMarkov")]
        [InlineData("mnuMcCormick")]
        public void ClusteringGathersEachGroupIntoABlock(string item)
        {
            frmMain form = Form(TwoGroups(), new Queue<string>());
            Click(form, item);
            DSMProject project = form.Project;
            IElement[] ranked = project.Elements.OrderBy(e => e.Sequence).ToArray();
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, ranked.Select(e => e.Sequence));
            // The first three ranked elements share parity, so one whole group comes first; each
            // group forms one nonzero block of its own.
            Assert.Single(ranked.Take(3).Select(e => e.Index % 2).Distinct());
            Assert.Single(ranked.Take(3).Select(e => e.Block).Distinct());
            Assert.Single(ranked.Skip(3).Select(e => e.Block).Distinct());
            Assert.NotEqual(0, ranked[0].Block);
            Assert.NotEqual(ranked[0].Block, ranked[5].Block);
            Assert.True(project.Updated);

            // An integration element first in the list, linked from the core, is ranked last.
            project[0].Integration = true;
            Click(form, item);
            Assert.Equal(6, project[0].Sequence);
            Assert.Equal(0, project[0].Block);
        }

        [Fact]
        public void ClusteringRunsOnTheAttributeDsmTab()
        {
            DSMProject project = TwoGroups();
            for (int i = 0; i < 6; i++)
            {
                // One attribute per element lets UpdateDomain copy the element links onto the
                // attributes.
                ElementAttribute attr = new ElementAttribute { Name = "A" + i };
                project.AddAttribute(attr);
                project[i].AddAttribute(attr);
            }
            project.UpdateDomain();
            frmMain form = Form(project, new Queue<string>());
            // Tab 1 holds the attribute DSM, so clustering reorders attributes and leaves element
            // sequences at 1 to 6.
            Field<TabControl>(form, "tabControl1").SelectedIndex = 1;
            Click(form, "mnuMcCormick");
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, project.Elements.Select(e => e.Sequence));
            IAttribute[] ranked = project.Attributes.OrderBy(a => a.Sequence).ToArray();
            Assert.Single(ranked.Take(3).Select(a => a.Index % 2).Distinct());
            Assert.NotEqual(0, ranked[0].Block);
        }

        [Fact]
        public void MarkovThatDoesNotSettleLeavesTheOrder()
        {
            List<string> asked = new List<string>();
            // A single unlinked element: Markov reports one message through an OK box and leaves
            // the order unchanged.
            DSMProject project = new DSMProject();
            project.AddElement(new BaseElement());
            project.OrignialSequence();
            frmMain form = Form(project, new Queue<string>(), asked);
            Click(form, "mnuMarkov");
            Assert.Single(asked);
            Assert.Equal(1, project[0].Sequence);
        }

        [Fact]
        public void ViewMenuReversesAndZoomsTheGrids()
        {
            frmMain form = Form(ModelTests.Open("model.sdsm"), new Queue<string>());
            uDSMGrid grid = Field<uDSMGrid>(form, "uDSMGrid1");
            Assert.Equal("Inputs provided by columns", Field<Label>(grid, "labelInputs").Text);
            Click(form, "mnuReversed");
            Assert.True(grid.Reversed);
            Assert.True(Field<uDSMAttrGrid>(form, "uDSMAttrGrid1").Reversed);
            Click(form, "mnuShowCritical");
            Assert.True(grid.ShowCritical);
            Click(form, "mnuZoomIn");
            // Zoom steps from 100 to 125 and back, and it reaches both the DMM and DSM grids.
            Assert.Equal(125f, Field<uDMMGrid>(form, "uDMMGrid1").Scale);
            Click(form, "mnuZoomOut");
            Assert.Equal(100f, grid.Scale);
        }

        [Fact]
        public void GridContextMenuAddsADependencyToTheProject()
        {
            frmMain form = Form(ModelTests.Open("model.sdsm"), new Queue<string>());
            uDSMGrid grid = Field<uDSMGrid>(form, "uDSMGrid1");
            // Setting the grid's row and column elements fakes a right-click on the cell for
            // element 0 against element 4; the menu item then makes the row depend on the column.
            SetField(grid, "_RowElement", form.Project[0]);
            SetField(grid, "_ColElement", form.Project[4]);
            Field<ToolStripMenuItem>(grid, "mnuAddDepend").PerformClick();
            Assert.True(form.Project[0].IsDependentOn(form.Project[4]));
            Assert.True(form.Project.Updated);
        }
    }
}
