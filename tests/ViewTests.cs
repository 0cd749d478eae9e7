/*
 * Tests the project's grid and graph controls by building small DSMProject instances and calling
 * the controls' private paint and mouse handlers through reflection, with no real mouse input.
 * Each test paints before it clicks, because the tests aim their clicks with the row and column
 * positions that they read back from the control after painting. The MainFormTests helpers read
 * and set private fields, so a test can choose the context-menu row and check what a click picked.
 * The CollectionBehavior attribute turns off xUnit's parallel test runs for the whole assembly.
 */
using System;
using System.Collections.Generic;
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
            // The handler must be a non-public instance method on the control's runtime type that
            // takes a sender and event args; the control itself is passed as the sender.
            MethodInfo method = control.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            method.Invoke(control, new object[] { control, args });
        }

        /// <summary>
        /// Paints the grid's legend and matrix, which records where their rows and columns lie.
        /// </summary>
        private static void Paint(Control grid)
        {
            // Both handlers draw on one 800 by 600 bitmap, the same size as each host form's
            // client area, and the legend is painted before the matrix.
            using (Bitmap bitmap = new Bitmap(800, 600))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                Handle(grid, "panelLegend_Paint", new PaintEventArgs(g, new Rectangle(0, 0, 800, 600)));
                Handle(grid, "panelMatrix_Paint", new PaintEventArgs(g, new Rectangle(0, 0, 800, 600)));
            }
        }

        private static void RightClick(Control grid, string handler, int x, int y)
        {
            // A single right-button click with zero wheel delta, at coordinates in the handler's
            // own panel.
            Handle(grid, handler, new MouseEventArgs(MouseButtons.Right, 1, x, y, 0));
        }

        [Fact]
        public void AttributeRowsMoveThroughTheGridMenuWithMoreAttributesThanElements()
        {
            DSMProject project = new DSMProject();
            project.AddElement(new BaseElement { Name = "Frame", Sequence = 1 });
            project.AddElement(new BaseElement { Name = "Wheel", Sequence = 2 });
            // Integer division gives Attr0 and Attr1 to element 0 and Attr2 and Attr3 to element
            // 1, so there are four attributes and two elements.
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
            Paint(grid);
            // With row 2 chosen, moving down swaps that row with the next one, so sequences
            // 1,2,3,4 become 1,2,4,3 and the element sequences stay unchanged.
            MainFormTests.SetField(grid, "_MenuRow", 2);
            MainFormTests.Field<ToolStripMenuItem>(grid, "mnuMoveDown").PerformClick();
            Assert.Equal(new[] { 1, 2, 4, 3 }, project.Attributes.Select(a => a.Sequence));
            Assert.Equal(new[] { 1, 2 }, project.Elements.Select(e => e.Sequence));
            // With row 3 chosen, moving up undoes that swap and restores 1,2,3,4.
            MainFormTests.SetField(grid, "_MenuRow", 3);
            MainFormTests.Field<ToolStripMenuItem>(grid, "mnuMoveUp").PerformClick();
            Assert.Equal(new[] { 1, 2, 3, 4 }, project.Attributes.Select(a => a.Sequence));
            Assert.Equal(new[] { 1, 2 }, project.Elements.Select(e => e.Sequence));

            // Reversed, the cell in row 2, column 0 shows Attr0's dependency on Attr2; its menu
            // acts on that dependency.
            grid.Reversed = true;
            // Subtracting 2 pixels from the recorded edges puts the click just inside the cell and
            // not on a boundary.
            RightClick(grid, "panelMatrix_MouseClick", MainFormTests.Field<List<int>>(grid, "_MatrixColsX")[0] - 2,
                MainFormTests.Field<List<int>>(grid, "_LegendRowsY")[3] - 2);
            Assert.Same(project.Attributes[0].GetDependency(project.Attributes[2]), MainFormTests.Field<IDependency>(grid, "_MenuDep"));
            Assert.True(MainFormTests.Field<ToolStripMenuItem>(grid, "mnuClearDepend").Enabled);
            // Closes the context menu before the host form is closed.
            MainFormTests.Field<ContextMenuStrip>(grid, "contextMenuStrip1").Close();
            host.Close();
        }

        /// <summary>
        /// Runs one scenario for three control types; each is created by Activator and gets its
        /// Project through reflection.
        /// </summary>
        [Theory]
        [InlineData(typeof(uDSMGrid))]
        [InlineData(typeof(uDSMAttrGrid))]
        [InlineData(typeof(uDMMGrid))]
        public void RightClicksOnALegendRowAndOnTheLastColumnEdgeOfAOneElementGrid(Type type)
        {
            DSMProject project = new DSMProject();
            project.AddElement(new BaseElement { Name = "Frame", Sequence = 1 });
            ElementAttribute attr = new ElementAttribute { Name = "Mass", Sequence = 1 };
            project.AddAttribute(attr);
            project[0].AddAttribute(attr);

            Form host = new Form { ClientSize = new Size(800, 600) };
            Control grid = (Control)Activator.CreateInstance(type);
            grid.Dock = DockStyle.Fill;
            host.Controls.Add(grid);
            host.Show();
            type.GetProperty("Project").SetValue(grid, project);
            Paint(grid);
            // Index 1 marks the edge below row 0, as index 3 marks row 2 earlier, so rowY falls
            // inside the only data row.
            int rowY = MainFormTests.Field<List<int>>(grid, "_LegendRowsY")[1] - 2;

            // The right-hand part of the legend row picks the row's own item.
            RightClick(grid, "panelLegend_MouseClick", MainFormTests.Field<int>(grid, "_LegendNameColWidth") + 1, rowY);
            // In uDSMGrid the row is the element; in the other two grids the row is the attribute.
            Assert.Same(type == typeof(uDSMGrid) ? (object)project[0] : attr, MainFormTests.Field<object>(grid, "_RowElement"));
            // A click on the last column's right edge hits no cell.
            MainFormTests.SetField(grid, "_MenuRow", -1);
            // No offset here: the x value is exactly the last column's recorded edge.
            RightClick(grid, "panelMatrix_MouseClick", MainFormTests.Field<List<int>>(grid, "_MatrixColsX").Last(), rowY);
            Assert.Equal(-1, MainFormTests.Field<int>(grid, "_MenuRow"));
            host.Close();
        }

        [Fact]
        public void ClickOnAPlaqueActivatesItsElement()
        {
            DSMProject project = new DSMProject();
            project.AddElement(new BaseElement { Name = "Frame", Sequence = 2 });
            project.AddElement(new BaseElement { Name = "Wheel", Sequence = 1 });
            project[0].AddDependency(project[1], 1);
            // The graph is never put in a form, so it is driven only through its handlers.
            uDSMGraph graph = new uDSMGraph { Project = project };
            IElement activated = null;
            graph.ElementActivated += (sender, e) => activated = e.Element;
            using (Bitmap bitmap = new Bitmap(600, 400))
            using (Graphics g = Graphics.FromImage(bitmap))
                Handle(graph, "uDSMGraph_Paint", new PaintEventArgs(g, new Rectangle(0, 0, 600, 400)));

            // Wheel comes first in sequence, so it stands at the top left.
            Handle(graph, "uDSMGraph_MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            // (5,5) lies outside every plaque, so no element is activated yet.
            Assert.Null(activated);
            // _Plaques[0] belongs to Frame, which follows Wheel in sequence, so its extent is
            // expected to start beyond 20 pixels on both axes.
            Rectangle frame = MainFormTests.Field<System.Collections.Generic.List<ElementPlaque>>(graph, "_Plaques")[0].Extent;
            Assert.True(frame.Left > 20 && frame.Top > 20);
            // A point 5 pixels inside Frame's top-left corner hits its plaque and activates
            // project[0].
            Handle(graph, "uDSMGraph_MouseClick", new MouseEventArgs(MouseButtons.Left, 1, frame.Left + 5, frame.Top + 5, 0));
            Assert.Same(project[0], activated);
        }
    }
}
