/*
 * Displays a picture described by an ImageDefinition and provides the enable, visibility and
 * lifetime members of a UI control. Initialize loads the image from the definition's relative
 * path, publishes the definition through a dependency property for bindings, then applies margin,
 * size and alignment. Enabled, Visible and SetImage can be called from any thread; each marshals
 * its WPF change onto the dispatcher thread. Close asks the device to remove this control and so
 * needs Device, which Dispose clears, so Close has to run first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using UIP.Common;
using UIP.UI;

namespace UIP.Controls
{
    public class ImageControl : Image, IControl
    {
        /// <summary>
        /// Backing values for Enabled and Visible. The getters return these fields, not IsEnabled
        /// or Visibility, so changes made directly to the WPF properties are not reflected here.
        /// </summary>
        public bool _Enabled;
        public bool _Visible;

        public ImageControl()
            : base()
        {
        }

        public bool Enabled
        {
            get
            {
                return _Enabled;
            }

            // Stores the value on the calling thread, then sets IsEnabled on the UI thread; Invoke
            // blocks the caller until the dispatcher has applied it.
            set
            {
                _Enabled = value;
                if (!this.Dispatcher.CheckAccess())
                {
                    this.Dispatcher.Invoke(new Action(() => { this.IsEnabled = value; }));
                    return;
                }
                this.IsEnabled = value;
            }
        }

        public bool Visible
        {
            get
            {
                return _Visible;
            }

            // true maps to Visible and false to Collapsed, so a hidden image also gives up its
            // layout space.
            set
            {
                _Visible = value;
                if (!this.Dispatcher.CheckAccess())
                {
                    this.Dispatcher.Invoke(new Action(() => { this.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }));
                    return;
                }
                this.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public ControlDefinition Definition { get; set; }

        public UIP.UI.IWidgetController Controller { get; set; }

        public UIP.Network.IDevice Device { get; set; }

        /// <summary>
        /// Registered as a dependency property so XAML bindings and triggers can follow the active
        /// ImageDefinition; it stays at its default of null until Initialize sets it.
        /// </summary>
        public static readonly DependencyProperty CurrentStateDefinitionProperty = DependencyProperty.Register("CurrentStateDefinition",
           typeof(ImageDefinition), typeof(ImageControl), new UIPropertyMetadata());
        public ImageDefinition CurrentStateDefinition
        {
            get { return (ImageDefinition)GetValue(CurrentStateDefinitionProperty); }
            set { SetValue(CurrentStateDefinitionProperty, value); }
        }

        /// <summary>
        /// Does nothing unless Definition is an ImageDefinition. A Height or Width of -1 means
        /// unset and keeps the current size. Alignment strings are lower-cased first, and unmatched
        /// values leave the alignment unchanged.
        /// </summary>
        public void Initialize()
        {
            var imageDefinition = Definition as ImageDefinition;
            if (imageDefinition == null) return;

            Source = GetImageSource(imageDefinition.ImageSource);
            CurrentStateDefinition = imageDefinition;

            if (!string.IsNullOrWhiteSpace(imageDefinition.Margin))
            {
                var margin = imageDefinition.Margin.Split(',');
                Margin = new Thickness(Convert.ToDouble(margin[0]), Convert.ToDouble(margin[1]), Convert.ToDouble(margin[2]),
                    Convert.ToDouble(margin[3]));
            }

            if (imageDefinition.Height != -1)
            {
                imageDefinition.Height = imageDefinition.Height;
                Height = imageDefinition.Height;
            }

            if (imageDefinition.Width != -1)
            {
                imageDefinition.Width = imageDefinition.Width;
                Width = imageDefinition.Width;
            }

            if (!string.IsNullOrEmpty(imageDefinition.VerticalAlignment))
            {
                SetVerticalAlignment(imageDefinition.VerticalAlignment.ToLower());
            }

            if (!string.IsNullOrEmpty(imageDefinition.HorizontalAlignment))
            {
                SetHorizontalAlignment(imageDefinition.HorizontalAlignment.ToLower());
            }
            DataContext = this;
        }

        private void SetHorizontalAlignment(string hAlignment)
        {
            switch (hAlignment)
            {
                case "left":
                    this.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    break;
                case "right":
                    this.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    break;
                case "center":
                    this.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    break;
                case "stretch":
                    this.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    break;
            }
        }

        private void SetVerticalAlignment(string vAlignment)
        {
            switch (vAlignment)
            {
                case "top":
                    this.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    break;
                case "bottom":
                    this.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                    break;
                case "center":
                    this.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    break;
                case "stretch":
                    this.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    break;
            }
        }

        private delegate void SetImageSourceDelegate(BitmapImage image);

        /// <summary>
        /// When called off the UI thread, the method re-enters itself through Dispatcher.Invoke at
        /// Normal priority, so the assignment always happens on the dispatcher thread. If the
        /// assignment fails, the error is logged and the assignment is tried once more; a second
        /// failure is logged and not rethrown.
        /// </summary>
        public void SetImage(BitmapImage image)
        {
            if (this.Dispatcher.CheckAccess())
            {
                try
                {
                    this.Source = image;
                }
                catch (Exception exe)
                {
                    Log.Error("Exception Captured in SetImage ", exe);
                    try
                    {
                        this.Source = image;
                    }
                    catch (Exception exe1)
                    {
                        Log.Error("Exception1 Captured in SetImage ", exe1);
                    }
                }

            }
            else
            {
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new SetImageSourceDelegate(SetImage), image);
            }
        }

        /// <summary>
        /// The UriSource is set between BeginInit and EndInit so it is fixed before loading starts.
        /// The path is treated as relative, so an absolute URI string throws UriFormatException.
        /// </summary>
        public ImageSource GetImageSource(string imageSource)
        {
            BitmapImage bmpImage = new BitmapImage();
            bmpImage.BeginInit();
            bmpImage.UriSource = new Uri(imageSource, UriKind.Relative);
            bmpImage.EndInit();

            return bmpImage;
        }

        public void Close()
        {
            Device.RemoveControl(this);
        }

        public void OnCultureChanged(string culture)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases references only when called with true. It does not call Close and leaves Source
        /// as it is.
        /// </summary>
        public virtual void Dispose(bool disposable)
        {
            if (!disposable) return;
            if (Definition != null) Definition = null;
            if (CurrentStateDefinition != null) CurrentStateDefinition = null;
            if (Device != null) Device = null;
            if (Controller != null) Controller = null;
        }
    }
}
