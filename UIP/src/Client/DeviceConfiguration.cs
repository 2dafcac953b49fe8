/*
 * Looks up named definitions in the sections of the device configuration inherited from
 * Configuration: widgets, alert groups, DTM alert groups and menu groups. Each lookup fetches a
 * section by its key with GetSection, asks it for the named element and casts the result with as.
 * A missing section, a missing element or an element of another type therefore all give null.
 */
using System;

using UIP.Common;
using UIP.Configuration;
using UIP.Core;

namespace UIP.Client
{
	public class DeviceConfiguration:UIP.Configuration.Configuration
	{
		private string _WidgetSection = "widgetSection";
		private string _NavigationSection = "navigationSection";
		private string ALERT_SECTION = "alertSection";

		/// <summary>
		/// Gets the widget definition.
		/// </summary>
		/// <param name="name">The name.</param>
		public UIP.Common.WidgetDefinition GetWidgetDefinition(string name)
		{
			Section widgetSection = GetSection(_WidgetSection);
			WidgetDefinition widgetDefinition = null;
			// Exceptions from the section lookup are logged and swallowed, so the caller gets null
			// just as for a missing widget.
			try {			
				if(widgetSection != null)
					widgetDefinition = widgetSection.GetElement(name) as WidgetDefinition;
			} 
			catch(Exception e)
			{
				Log.Error("Error while loading the widget "+ name, e);
			}
				return widgetDefinition;
		}

		/// <summary>
		/// Unlike the widget and menu lookups, this has no try/catch, so an exception from
		/// GetElement reaches the caller.
		/// </summary>
		public UIP.Common.AlertGroupDefinition GetAlertGroup(string name)
		{
			Section alertGroupSection = GetSection(ALERT_SECTION);
			if(alertGroupSection != null)
				return alertGroupSection.GetElement(name) as AlertGroupDefinition;

			return null;
		}

		public UIP.Common.DTMAlertGroupDefinition GetDTMAlertGroup(string name)
		{
			Section alertGroupSection = GetSection("dtmAlertSection");
			if(alertGroupSection != null)
				return alertGroupSection.GetElement(name) as DTMAlertGroupDefinition;

			return null;
		}

		/// <summary>
		/// Gets the menu group definition.
		/// </summary>
		/// <param name="name">The name.</param>
		public UIP.Common.MenuGroupDefinition GetMenuGroupDefinition(string name = "MainMenuGroup" ) 
		{
			// With no argument, the name defaults to MainMenuGroup.
			Section navigationSection = GetSection(_NavigationSection);
			MenuGroupDefinition menuGroupDefinition = null;

			try {			
				if(navigationSection != null)
					menuGroupDefinition = navigationSection.GetElement(name) as MenuGroupDefinition;
			} 
			catch(Exception e)
			{
				Log.Error("Error while loading the Navigation Section "+ name, e);
			}
			return menuGroupDefinition;
		}


		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			
		}
	}
}
