using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DSMReferenceApp.Tests
{
    public class ViewTests
    {
        /// <summary>
        /// Calls one of a control's own event handlers.
        /// </summary>
        private static void Handle(Control control, string handler, object args)
        {
            MethodInfo method = control.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            method.Invoke(control, new object[] { control, args });
        }

        [Fact]
        public void AttributeRowsMoveThroughTheGridMenuWithMoreAttributesThanElements()
        {
            DSMProject project = new DSMProject();
            project.AddElement(new BaseElement { Name = "Frame", Sequence = 1 });
            project.AddElement(new BaseElement { Name = "Wheel", Sequence = 2 });
            for (int i = 0; i < 4; i++)
            {
                ElementAttribute attr = new ElementAttribute { Name = "Attr" + i };
                project.AddAttribute(attr);
                project[i / 2].AddAttribute(attr);
            }
            project[0].AddDependency(project[1], 1);
            project.UpdateDomain();
            project.Attributes[3].Integration = true;

            Form host = new Form { ClientSize = new Size(800, 600) };
            uDSMAttrGrid grid = new uDSMAttrGrid { Dock = DockStyle.Fill };
            host.Controls.Add(grid);
            host.Show();
            grid.Project = project;
            using (Bitmap bitmap = new Bitmap(800, 600))
            using (Graphics g = Graphics.FromImage(bitmap))
                Handle(grid, "panelLegend_Paint", new PaintEventArgs(g, new Rectangle(0, 0, 800, 600)));

            MainFormTests.SetField(grid, "_MenuRow", 2);
            MainFormTests.Field<ToolStripMenuItem>(grid, "mnuMoveDown").PerformClick();
            Assert.Equal(new[] { 1, 2, 4, 3 }, project.Attributes.Select(a => a.Sequence));
            Assert.Equal(new[] { 1, 2 }, project.Elements.Select(e => e.Sequence));
            MainFormTests.SetField(grid, "_MenuRow", 3);
            MainFormTests.Field<ToolStripMenuItem>(grid, "mnuMoveUp").PerformClick();
            Assert.Equal(new[] { 1, 2, 3, 4 }, project.Attributes.Select(a => a.Sequence));
            Assert.Equal(new[] { 1, 2 }, project.Elements.Select(e => e.Sequence));
            host.Close();
        }

        [Fact]
        public void ClickOnAPlaqueActivatesItsElement()
        {
            DSMProject project = new DSMProject();
            project.AddElement(new BaseElement { Name = "Frame", Sequence = 2 });
            project.AddElement(new BaseElement { Name = "Wheel", Sequence = 1 });
            project[0].AddDependency(project[1], 1);
            uDSMGraph graph = new uDSMGraph { Project = project };
            IElement activated = null;
            graph.ElementActivated += (sender, e) => activated = e.Element;
            using (Bitmap bitmap = new Bitmap(600, 400))
            using (Graphics g = Graphics.FromImage(bitmap))
                Handle(graph, "uDSMGraph_Paint", new PaintEventArgs(g, new Rectangle(0, 0, 600, 400)));

            // Wheel comes first in sequence, so it stands at the top left.
            Handle(graph, "uDSMGraph_MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.Null(activated);
            Rectangle frame = MainFormTests.Field<System.Collections.Generic.List<ElementPlaque>>(graph, "_Plaques")[0].Extent;
            Assert.True(frame.Left > 20 && frame.Top > 20);
            Handle(graph, "uDSMGraph_MouseClick", new MouseEventArgs(MouseButtons.Left, 1, frame.Left + 5, frame.Top + 5, 0));
            Assert.Same(project[0], activated);
        }
    }
}
