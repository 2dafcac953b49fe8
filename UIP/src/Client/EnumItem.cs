using System;
using System.Xml.Serialization;

using UIP.Common;
using UIP.Core;

namespace UIP.Client
{
	/// <summary>
	/// A named enumeration entry; identity and equality depend on Name alone, not on Value or Text.
	/// </summary>
	public class EnumItem:UIPBase,IComparable
	{
		private string name;
		protected object value;
		private string text;

		public UIP.Common.EnumItemDefinition EnumItemDefinition {get;set;}

		private bool _Visible = true;

		public EnumItem(){
			// The default constructor leaves Name null, which makes GetHashCode throw until a name
			// is set.
			this.CurrentItem = false;
		}

		public EnumItem(string name,object value)
		{
			this.Name = name;
			this.Value = value;
			this.CurrentItem = false;
		}

		public EnumItem(string name,object value,string text):this(name,value)
		{
			this.Text = text;
			// This repeats what the chained constructor already set, with no further effect.
			this.CurrentItem = false;
		}
		
		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name {
			get { return name; }
			set { name = value;}
		}
		
		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		public object Value {
			get { return value; }
			set { this.value = value;}
		}
		
		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		/// <value>The text.</value>
		public string Text {
			get { return this.text; }
			set { this.text = value;}
		}
		
		/// <summary>
		/// Gets or sets a value of <see cref="boolean"/> indicating if the enum item CurrentItem.
		/// </summary>
		/// <value><c>true</c> if CurrentItem; otherwise, <c>false</c>.</value>
		public bool CurrentItem {get;set;}
		
		public bool Visible {
			get{
				return _Visible;
			}
			set{
				// Raises change notification so bound WPF views update when visibility changes.
				_Visible = value;
				OnPropertyChanged("Visible");
			}
		}
		
		#region Overrides
		/// <summary>
		/// Overriding the default equals.
		/// </summary>
		/// <param name="obj">The object.</param>
		/// <returns>
		/// 	<c>true</c> if the specified object is equal; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals (object obj)
		{
			EnumItem se = obj as EnumItem;
			if(se == null)
				return( false );
			// Items with the same Name are equal even if Value or Text differ.
			if(se.Name == this.Name)
				return true;
			return false;

		}
		/// <summary>
		/// Gets the hash code.
		/// </summary>
		/// <returns>The hash code.</returns>
		public override int GetHashCode() 
		{
			// Throws NullReferenceException while Name is null.
			return( this.Name.GetHashCode());

		}
		/// <summary>
		/// To strings this instance.
		/// </summary>
		/// <returns>Returns the string.</returns>
		public override string ToString() 
		{
			// Text can be null when the two-argument constructor is used.
			return this.Text;
		}
		#endregion
		
		#region IComparable implementation
		/// <summary>
		/// Compares to.
		/// </summary>
		/// <returns>The to.</returns>
		/// <param name="obj">Object.</param>

		public int CompareTo (object obj)
		{
			// Returns -1 for anything that is not an equal-named EnumItem, so this gives equality
			// but no usable sort order.
			if(obj == null)
				return -1;
			if(obj is EnumItem)
			{
				EnumItem c2 = obj as EnumItem;

				if(this.Name == c2.Name)
					return 0;
				else
					return -1;
			}
			else
				return -1;
		}

		protected override void Dispose (bool disposing)
		{
			if (disposing) {
				// Drops the definition reference before the base class cleanup runs.
				EnumItemDefinition = null;
			}
			
			base.Dispose (disposing);
		}
		#endregion
	}
}
