using System;
using UIP.Configuration;

namespace UIP.Common
{
	/// <summary>
	/// This class contains the member definitions for a menu item definition that is
	/// contained within a menu.xml file.
	/// </summary>
	/// <remarks>
	/// Since scalar definitions default to an empty string, there will be no need to
	/// specifically "null" check definition properties for scalar attributes which are
	/// not actually specified at all in the menu file definition.
	/// However, for non scalar properties that have not been explicitly set by the menu
	/// configuration, the default values set by the constructor will be
	/// empty(not null)collection objects.
	/// </remarks>
	[Serializable]
	public class MenuItemDefinition : ElementDefinition
	{

		/// <summary>
		/// Visible defaults to false and Enabled to true through these backing fields. The setters
		/// are never called here, so both "mentioned" flags start false.
		/// </summary>
		private bool _Visible = false;
		private bool _isLauncher = false;

		public MenuItemDefinition()
		{
			// Explicitly keeps IsFirstInGroup false for a new item until it is assigned.
			IsFirstInGroup = false;
		}

		[ConfigXMLField("isLauncher")]
		public bool IsLauncher
		{
			get { return _isLauncher; }
			set { _isLauncher = value; }
		}
		bool _Enabled = true;
		/// <summary>
		/// These two start as empty strings and read as empty rather than null until assigned. The
		/// auto-properties in this class start null.
		/// </summary>
		string _Action = string.Empty;
		string _ActionType = string.Empty;
		/// <summary>
		/// A file reference that represents the small icon which will be shown in
		/// the menu item.
		///<Sample>@file:./Config/ImageFiles/BluePrint.png</Sample>
		/// </summary>
		[ConfigXMLField("smallIconPath")]
		public string SmallIconPath { get; set; }

		/// <summary>
		/// [Optional] A string which defines the name of the command as understood by the Dispatcher.
		/// </summary>
		[ConfigXMLField("commandName")]
		public string CommandName { get; set; }

		/// <summary>
		/// [Optional] A string which defines the shortcut key that should be associated with this menu item.  Its possible values are
		/// Ctrl-K, Alt-K, Shift-K where K corresponds to a single key on the keyboard.  Particular examples of
		/// those are Ctrl-B, Alt-D, Shift-E.  Forms that use this have to
		/// ensure that they do not choose the same shortcut for another context thus causing two things to
		/// happen on the same key stroke.
		/// </summary>
		[ConfigXMLField("shortCutKey")]
		public string ShortCutKey { get; set; }

		[ConfigXMLField("isFirstInGroup")]
		public bool IsFirstInGroup { get; set; }

		/// <summary>
		/// For CODE menu item, MenuItem name will be equal to the objectName in launcher tag.
		/// IsLauncher should set to true here.
		/// </summary>
		[ConfigXMLField("launcher")]
		public string Launcher { get; set; }

		[ConfigXMLField("action")]
		public string Action { get { return _Action; } set { _Action = value; } }

		[ConfigXMLField("actionType")]
		public string ActionType { get { return _ActionType; } set { _ActionType = value; } }

		/// <summary>
		/// [Optional, defaults to true] An enable flag for the option.
		/// </summary>
		[ConfigXMLField("enabled")]
		public bool Enabled { get { return _Enabled; } set { IsEnableMentioned = true; _Enabled = value; } }

		/// <summary>
		/// Becomes true once Enabled is assigned, even when the value is true. This lets a consumer
		/// tell an explicit enabled attribute from the default.
		/// </summary>
		public bool IsEnableMentioned {
			get;
			set;
		}

		/// <summary>
		/// [Optional, defaults to false] A visible flag to set the option whether or not it appears in its assigned location.
		/// </summary>
		[ConfigXMLField("visible")]
		public bool Visible { get { return _Visible; } set { _Visible = value; IsVisibleMentioned = true; } }

		/// <summary>
		/// Same rule as IsEnableMentioned, applied to Visible. It stays false while Visible keeps
		/// its default of false.
		/// </summary>
		public bool IsVisibleMentioned {
			get;
			set;
		}

		#region WinForms UIPrintManager

		/// <summary>
		/// Print Section Name
		/// </summary>
		[ConfigXMLField("printSectionName")]
		public string PrintSectionName { get; set; }

		[ConfigXMLField("canPrint")]
		public string CanPrint { get; set; }

        [ConfigXMLField("source")]
        public string Source { get; set; }

        [ConfigXMLField("visibleIf")]
        public string VisibleIf { get; set; }

        #endregion WinForms UIPrintManager

        [ConfigXMLField("placeHolder")]
        public string PlaceHolder { get; set; }
	}

	/// <summary>
	/// This class contains the member definitions for a menu separator definition that is
	/// contained within a menu.xml file.
	/// </summary>
	[Serializable]
	public class MenuSeparatorDefinition : MenuItemDefinition
	{
	}

	/// <summary>
	/// This class contains the member definitions for a menu definition that is
	/// contained within a menu.xml file.
	/// </summary>
	[Serializable]
	public class MenuDefinition : MenuItemDefinition {

	}


}
