using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DSMReferenceApp
{
	/// <summary>
	/// Draws the project's elements as plaques down a diagonal in sequence order, with an arrow
	/// from each element to the ones that depend on it through an active link.
	/// </summary>
	public partial class uDSMGraph : UserControl
	{
		private DSMProject _Project;
		/// <summary>
		/// Plaques of the last paint, one per element.
		/// </summary>
		private List<ElementPlaque> _Plaques = new List<ElementPlaque>();
		/// <summary>
		/// Index of the selected element, or -1.
		/// </summary>
		private int _SelectedIndex = -1;

		/// <summary>
		/// Raised with the element whose plaque was clicked.
		/// </summary>
		public event ElementActivatedEventHandler ElementActivated;

		public uDSMGraph()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Access to DSM Project; setting it clears the selection and redraws.
		/// </summary>
		public DSMProject Project
		{
			get { return _Project; }
			set
			{
				_Project = value;
				_SelectedIndex = -1;
				Invalidate();
			}
		}

		private void uDSMGraph_Paint(object sender, PaintEventArgs e)
		{
			_Plaques.Clear();
			if (_Project == null)
				return;

			Canvas canvas = new Canvas(e.Graphics, Font, AutoScrollPosition.X, AutoScrollPosition.Y);
			int width = (int)(canvas.Unit * 8);
			List<IElement> rank = new List<IElement>(_Project.Elements);
			rank.Sort();

			// Each plaque starts right of the previous one's end, leaving room for an arrow.
			ElementPlaque[] plaques = new ElementPlaque[_Project.Count];
			int x = canvas.Padding;
			int y = canvas.Padding;
			foreach (IElement el in rank)
			{
				ElementPlaque plaque = new ElementPlaque(width, (int)(canvas.Unit * 2), el.Name, el.Integration, canvas, el.Index);
				plaque.SetPosition(x + width / 2, y + plaque.Height / 2);
				plaque.Selected = el.Index == _SelectedIndex;
				plaques[el.Index] = plaque;
				x += width + 3 * canvas.Padding;
				y += plaque.Height + canvas.Padding;
			}
			_Plaques.AddRange(plaques);

			// Ties first, so the plaques are drawn over them.
			foreach (IElement el in _Project.Elements)
			{
				foreach (IDependency dep in el.Dependencies)
				{
					if (!dep.Torn)
						new ElementTie(plaques[dep.Element.Index], plaques[dep.Source.Index]).Draw(canvas);
				}
			}
			foreach (ElementPlaque plaque in plaques)
				plaque.Draw(canvas);

			Rectangle extent = canvas.GetExtent(new List<BaseGraphicObject>(plaques));
			Size size = new Size(extent.Right + canvas.Padding, extent.Bottom + canvas.Padding);
			if (AutoScrollMinSize != size)
				AutoScrollMinSize = size;
		}

		private void uDSMGraph_MouseClick(object sender, MouseEventArgs e)
		{
			foreach (ElementPlaque plaque in _Plaques)
			{
				if (plaque.IsTouching(e.X - AutoScrollPosition.X, e.Y - AutoScrollPosition.Y))
				{
					_SelectedIndex = plaque.Index;
					Invalidate();
					ElementActivated?.Invoke(this, new ElementEventArgs(_Project.Elements[plaque.Index]));
					return;
				}
			}
		}
	}
}
