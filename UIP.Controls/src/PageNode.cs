using System;
using System.Windows;
using UIP.Common;
using UIP.UI;
namespace UIP.Controls
{
	/// <summary>
	/// Represents a Node holding a page, its view and its definition.
	/// </summary>
	public class PageNode : IDisposable
	{
		#region Members

		/// <summary>
		/// The internal reference to the IMethodPage that represents the current page.
		/// </summary>
		private IMethodPage _Page;

		/// <summary>
		/// The internal reference to the UIElement that represents the UI for the current page.
		/// </summary>
		private UIElement _View;

		/// <summary>
		/// The internal reference to the MethodPageDefinition that represents the definition of the current page.
		/// </summary>
		private MethodPageDefinition _Definition;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets a reference to the IMethodPage that represents the current page.
		/// </summary>
		public IMethodPage Page
		{
			get { return _Page; }
			set { _Page = value; }
		}

		/// <summary>
		/// Gets or sets a reference to the UIElement that represents the UI for the current page.
		/// </summary>
		public UIElement View
		{
			get { return _View; }
			set { _View = value; }
		}

		/// <summary>
		/// Gets or sets a reference to the MethodPageDefinition that represents the definition of the current page.
		/// </summary>
		public MethodPageDefinition Definition
		{
			get { return _Definition; }
			set { _Definition = value; }
		}
		#endregion

		#region IDisposable

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing,
		/// or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Perform freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		private void Dispose(bool disposable)
		{
			if (disposable)
			{
				// Clearing the field afterwards makes a repeated Dispose call skip the page rather
				// than dispose it twice.
				if (_Page != null)
				{
					_Page.Dispose();
					_Page = null;
				}

				if (_View != null)
				{
					// Only a view that implements IControl is disposed; any other UIElement is
					// left as it is.
					IControl ctrl = _View as IControl;
					if (ctrl != null)
					{
						ctrl.Dispose();
						ctrl = null;
					}
				}

				// The definition is not disposed, only released by dropping the reference.
				if (_Definition != null)
					_Definition = null;
			}
		}
		 
		#endregion
	}
}
