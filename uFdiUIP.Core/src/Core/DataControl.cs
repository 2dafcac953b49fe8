using System;
using System.ComponentModel;
using System.Windows.Controls;
using uFdiUIP.Core.Configuration;
using uFdiUIP.Core.Log;

namespace uFdiUIP.Core
{
    /// <summary>
    /// What a control is made from; a control's own definition derives from it.
    /// </summary>
    [Serializable]
    public class ControlDefinition : ConfigurationElement
    {
    }

    /// <summary>
    /// Base of the uFdiUIP controls. Whoever creates one sets Definition, Device and Controller,
    /// then calls Initialize.
    /// </summary>
    public class DataControl : UserControl, INotifyPropertyChanged
    {
        protected ILogger _Log = new Logger();

        public event PropertyChangedEventHandler PropertyChanged;

        public ControlDefinition Definition { get; set; }

        public Device Device { get; set; }

        public Controller Controller { get; set; }

        public virtual void Initialize()
        {
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
