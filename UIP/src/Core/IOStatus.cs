/*
 * Lists status states with fixed integer values, from Error at 0 to OnDynamicRead at 5, so stored
 * or compared numbers stay stable.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

using UIP.Client;
using UIP.Common;
using UIP.Configuration;
using UIP.Core;
using UIP.Data;
using UIP.DeviceUI;
using UIP.Localization;
using UIP.UI;

namespace UIP.Core
{
	public enum IOStatus
	{
		Error = 0,
		Warning = 1,
		Good = 2,
		Edit = 3,
		Onload = 4,
		OnDynamicRead = 5
	}
}
