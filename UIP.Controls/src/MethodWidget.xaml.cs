namespace UIP.Controls
{
    #region Using directives
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using UIP.Common;
    using UIP.Configuration;
    using UIP.UI;
    using UIP.Util; 
    #endregion

    /// <summary>
    /// A Generic Method Widget
    /// </summary>
    public partial class MethodWidget : WidgetControl, IWizardContainer, IWizard
    {
        /// <summary>
        /// LinkedList to hold PageNode
        /// </summary>
        private LinkedList<PageNode> _PageList = new LinkedList<PageNode>();

        /// <summary>
        /// Reference to current PageNode
        /// </summary>
        private LinkedListNode<PageNode> _CurrentPage;

        /// <summary>
        /// Reference to current Method path name
        /// </summary>
        private string _CurrentMethodPath = string.Empty;

        /// <summary>
        /// Reference to first page after method complete
        /// </summary>
        private LinkedListNode<PageNode> _MethodCompletePage;

        /// <summary>
        /// Temp dictionary to hold key-value pair in method
        /// </summary>
        private Dictionary<string, object> _TempDictionary;

        /// <summary>
        /// Bool to set and get method Abort.
        /// </summary>
        private bool _IsCustomMethodAbort;


        /// <summary>
        /// Method to set and get Method Abort
        /// </summary>
        public bool IsMethodAborted { get; set; }

        /// <summary>
        /// Method widget definition containing all parameters of it.
        /// </summary>
        public MethodWidgetDefinition MethodWidgetDefinition { get; set; }

        /// <summary>
        /// Method to return curent method path name
        /// </summary>
        public string CurrentMethodPath
        {
            get
            {
                return _CurrentMethodPath;
            }
        }
        
        /// <summary>
        /// Enable or Disable customized method abort.
        /// </summary>
        public bool IsCustomMethodAbort
        {
            get
            {
                return _IsCustomMethodAbort;
            }
            set
            {
                _IsCustomMethodAbort = value;
            }
        }

        #region Event to update Method Event

        /// <summary>
        /// MethodWidget event to update method event
        /// </summary>
        public event UpdateMethodEventHandler UpdateMethodEventHandler
        {
            add
            {
                _UpdateMethodEventHandler += value;
            }
            remove
            {
                _UpdateMethodEventHandler -= value;
            }
        }
        /// <summary>
        /// UpdateMethodEventHandler
        /// </summary>
        private UpdateMethodEventHandler _UpdateMethodEventHandler; 
        #endregion

        /// <summary>
        /// Creates a new MethodWidget class
        /// </summary>
        public MethodWidget()
            : base()
        {
            InitializeComponent();
            this.IsMethodAborted = false;

            _TempDictionary = new Dictionary<string, object>();
        }

        /// <summary>
        /// To create a Device Widget
        /// </summary>
        /// <returns>Returns Method widget Controller</returns>
        protected override IWidgetController CreateDeviceWidget()
        {
            if (this.Device != null)
            {
                // No controller is made without a device.
                return new UIP.UI.MethodWidgetController(this.Device, this.Container);
            }

            return null;
        }

        /// <summary>
        /// Method to close method widget
        /// </summary>
        public void WidgetClosing()
        {
            if (_CurrentPage != null && _CurrentPage.Value != null && _CurrentPage.Value.Page != null)
            {
                _CurrentPage.Value.Page.WidgetClosing();
            }
        }

        /// <summary>
        /// Initialize the MethodWidget Control
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // The definition is read as MethodWidgetDefinition; a definition of another type
            // leaves it null.
            this.MethodWidgetDefinition = Definition as MethodWidgetDefinition;
            ApplyLabels();
        }

        /// <summary>
        /// Apply labels for buttons
        /// </summary>
        private void ApplyLabels()
        {
            btnBack.Content = this.Controller.ResourceProvider.GetString("Back");
            btnNext.Content = this.Controller.ResourceProvider.GetString("Next");
            btnFinish.Content = this.Controller.ResourceProvider.GetString("Finish");
            btnCancel.Content = this.Controller.ResourceProvider.GetString("Cancel");
            btnHome.Content = this.Controller.ResourceProvider.GetString("Home");
        }

        /// <summary>
        /// Method to Choose method path or load page
        /// </summary>
        public void ChooseOrLoadMethodPath(GenericCallback callback)
        {
            try
            {
                // With no default path, the start page of the "OptionFlow" path is created only to
                // ask which path to use; its GetFlow callback gives the path name, and the wizard
                // is built only after that callback runs.
                if (string.IsNullOrEmpty(MethodWidgetDefinition.DefaultMethodPath))
                {
                    string StartSeq = "OptionFlow";
                    MethodPathDefinition methodpath = GetMethodPath(StartSeq);

                    if (methodpath != null)
                    {
                        // Only the first child of "OptionFlow" is used; an empty path makes First
                        // throw, which the catch below logs.
                        MethodPageNameDefinition methodPageNameDefinition = methodpath.Children.First() as MethodPageNameDefinition;
                        string startPageTypeName = (this.MethodWidgetDefinition.View.GetElement(methodPageNameDefinition.Name) as MethodPageDefinition).Type;
                        IMethodPage optionFlowPage = Activator.CreateInstance(TypeLoader.LoadType(startPageTypeName)) as IMethodPage;
                        optionFlowPage.Controller = this.Controller;
                        optionFlowPage.GetFlow(new GenericCallback((callbackPath) =>
                        {
                            this.AddMethodPath(callbackPath.ToString());
                            this.Controller.Initialize();
                            this.SetButtonState(MethodPageButtonState.Enable);
                            this.BuildLayout();
                            callback(null);
                        }));        
                    }
                }
                else
                {
                    // Buttons are set before BuildLayout here so the IsLast state set by Load for
                    // a one-page path is not overwritten; the flow branch above does the same.
                    this.AddMethodPath(this.MethodWidgetDefinition.DefaultMethodPath);
                    this.Controller.Initialize();
                    this.SetButtonState(MethodPageButtonState.Enable);
                    this.BuildLayout();
                    callback(null);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, and callback is not called, so a caller waiting on it
                // gets no signal.
                Log.Error("Exception at ChooseOrLoadMethodPath : " + ex.Message);
            }
        }

        /// <summary>
        /// To add Method Path from config
        /// </summary>
        /// <param name="pathName">Method Path name as string</param>
        public void AddMethodPath(string pathName)
        {
            // The current path name is recorded even when no such path exists, and
            // RemoveCurrentMethodPath and RemoveDynamicPath later act on this name.
            _CurrentMethodPath = pathName;
            MethodPathDefinition methodpath = GetMethodPath(pathName);

            if (methodpath != null)
            {
                foreach (MethodPageNameDefinition pgNameDefinition in methodpath.Children)
                {
                    this.AddLast(pgNameDefinition.Name);
                }
            }
        }

        /// <summary>
        /// To remove current Method Path
        /// </summary>
        public void RemoveCurrentMethodPath()
        {
            // Removing pages leaves _CurrentPage alone, so it can still point at a node that is no
            // longer in the list.
            MethodPathDefinition methodpath = GetMethodPath(_CurrentMethodPath);

            if (methodpath != null)
            {
                foreach (MethodPageNameDefinition pgNameDefinition in methodpath.Children)
                {
                    this.RemovePage(pgNameDefinition.Name);
                }
            }
        }

        /// <summary>
        /// To remove Method Path
        /// </summary>
        /// <param name="name">Method Path name as string</param>
        public void RemoveMethodPath(string name)
        {
            MethodPathDefinition methodpath = GetMethodPath(name);

            if (methodpath != null)
            {
                foreach (MethodPageNameDefinition pgNameDefinition in methodpath.Children)
                {
                    this.RemovePage(pgNameDefinition.Name);
                }
            }
        }

        /// <summary>
        /// This method is used to return Selected method path name from configuration.
        /// </summary>
        /// <param name="pathName">string</param>
        /// <returns>MethodPathDefinition</returns>
        private MethodPathDefinition GetMethodPath(string pathName)
        {
            // Returns null when the definition has no "methodPaths" element or no path of this
            // name; every caller treats null as nothing to do.
            if (!this.Definition.ContainsElement("methodPaths"))
            {
                return null;
            }

            MethodPathCollectionDefinition methodPathCollectionDefinition = this.Definition.GetElement("methodPaths") as MethodPathCollectionDefinition;

            if (methodPathCollectionDefinition == null)
            {
                return null;
            }

            return methodPathCollectionDefinition.GetElement(pathName) as MethodPathDefinition;
        }

        /// <summary>
        /// This method to build the layout. Layout from MethodNode tree.
        /// </summary>
        private void BuildLayout()
        {
            FirstPage();
        }

        /// <summary>
        /// To Create PageNode
        /// </summary>
        /// <param name="name">page name as string</param>
        /// <returns>PageNode</returns>
        private PageNode CreatePageNode(string name)
        {
            MethodPageDefinition methodPageDefinition = this.MethodWidgetDefinition.View.GetElement(name) as MethodPageDefinition;

            PageNode page = null;
            if (methodPageDefinition != null)
            {
                page = new PageNode()
                {
                    Definition = methodPageDefinition
                };
            }

            return page;
        }

        /// <summary>
        /// To add Method node
        /// </summary>
        /// <param name="name">string</param>
        public void AddLast(string name)
        {
            PageNode pageNode = CreatePageNode(name);
            // A page is added only if its name is in the view and no page with the same name is in
            // the list, so adding a path twice or paths that share pages never duplicates a node.
            if (pageNode != null && _PageList.Where((PL) => PL.Definition.Name.Equals(pageNode.Definition.Name)).FirstOrDefault() == null)
            {
                _PageList.AddLast(pageNode);
            }
        }

        /// <summary>
        /// To remove Page
        /// </summary>
        /// <param name="name">string</param>
        public void RemovePage(string name)
        {
            PageNode retrievePage = this.GetPageNode(name);
            
            if (retrievePage != null)
            {
                _PageList.Remove(retrievePage);
            }                            
        }

        /// <summary>
        /// To remove all Pages.
        /// </summary>
        public void RemoveAllPages()
        {
            if (_PageList != null)
            {
                _PageList.Clear();
            }
        }

        /// <summary>
        /// To find linked list node using page name
        /// </summary>
        /// <param name="name">Page Name as string</param>
        /// <returns>Linked LinkedListNode<PageNode> as reference</returns>
        private LinkedListNode<PageNode> GetNode(string name)
        {
            // Returns the first node with this name, or null when none matches.
            LinkedListNode<PageNode> loopnode = _PageList.First;
            while (loopnode != null)
            {
                if (loopnode.Value.Definition.Name == name)
                {
                    break;
                }

                loopnode = loopnode.Next;
            }

            return loopnode;
        }

        /// <summary>
        /// Return PageNode of name.
        /// </summary>
        /// <param name="name">string</param>
        /// <returns>PageNode</returns>
        public PageNode GetPageNode(string name)
        {
            PageNode pageNode = null;
            LinkedListNode<PageNode> pageNodeNode = GetNode(name);
            if (pageNodeNode != null)
            {
                pageNode = pageNodeNode.Value;
            }

            return pageNode;
        }

        /// <summary>
        /// To add new node after specific page position
        /// </summary>
        /// <param name="after">string</param>
        /// <param name="name">string</param>
        public void AddPageAfter(string after, string name)
        {
            // If either name is unknown, GetNode returns null or CreatePageNode returns null and
            // AddAfter throws; callers must pass names already known.
            LinkedListNode<PageNode> afterNode = GetNode(after);                        
            PageNode page = CreatePageNode(name);
            _PageList.AddAfter(afterNode, page);
        }

        /// <summary>
        /// To add first page
        /// </summary>
        /// <param name="name">string</param>
        public void AddFirst(string name)
        {
            // The node comes from the list itself, and a LinkedList node value can be added again,
            // so the name must already be in the list; an unknown name passes null.
            PageNode pgNode = this.GetPageNode(name);
            _PageList.AddFirst(pgNode);

            this.SetButtonState(MethodPageButtonState.Enable);
        }

        /// <summary>
        /// To add next page
        /// </summary>
        /// <param name="name">string</param>
        public void AddNext(string name)
        {
            // AddNext needs the name to be in the list and a current page to be loaded, or it
            // throws.
            PageNode page = GetNode(name).Value;
            _PageList.AddAfter(_CurrentPage, page);
        }

        /// <summary>
        /// To add before
        /// </summary>
        /// <param name="name">string</param>
        public void AddBefore(string name)
        {
            PageNode page = this.GetPageNode(name);
            _PageList.AddBefore(_CurrentPage, page);
        }

        /// <summary>
        /// Method for add page before the page
        /// </summary>
        /// <param name="page">Page name as string to implement add page before</param>
        /// <param name="pagetoAdd">Page name as string to add before the page</param>
        public void AddPageBefore(string page, string pagetoAdd)
        {
            LinkedListNode<PageNode> anchorNode = this.GetNode(page);
            if (anchorNode != null)
            {
                // The page to add must already be in the list, or Value is read from null and this
                // throws.
                PageNode newPage = this.GetNode(pagetoAdd).Value;

                if (newPage != null)
                {
                    _PageList.AddBefore(anchorNode, newPage);
                }
            }
        }

        /// <summary>
        /// Method to load the first page.
        /// </summary>
        public void FirstPage()
        {
            if (_PageList.Count > 0)
            {
                Load(_PageList.First);
            }
        }

        /// <summary>
        /// To go to specific page
        /// </summary>
        /// <param name="pageName">Name of the page</param>
        public void GotoPage(string pageName)
        {

        }        
        
        /// <summary>
        /// To Load specific page
        /// </summary>
        /// <param name="newPage">LinkedListNode</param>
        private void Load(LinkedListNode<PageNode> newPage)
        {
            if (newPage == null)
            {
                return;
            }

            // Leave is called on the outgoing page before _CurrentPage moves, so a page always
            // sees Leave before the next page's Enter or ReEnter.
            if (_CurrentPage != null && _CurrentPage.Value != null && _CurrentPage.Value.Page != null)
            {
                _CurrentPage.Value.Page.Leave();
            }

            _CurrentPage = newPage;

            // A page object is built and given Enter only on the first visit; later visits keep
            // the same object and view and get ReEnter. Setting Page to null beforehand forces a
            // rebuild.
            if (newPage.Value.Page == null)
            {
                newPage.Value.View = Device.ControlFactory.CreateControl(this.Controller, this, newPage.Value.Definition) as UIElement;

                // An empty Type falls back to the plain MethodPage.
                if (!string.IsNullOrEmpty(newPage.Value.Definition.Type))
                {
                    Type type = TypeLoader.LoadType(newPage.Value.Definition.Type);
                    newPage.Value.Page = Activator.CreateInstance(type) as IMethodPage;
                }
                else
                {
                    newPage.Value.Page = new MethodPage();
                }

                newPage.Value.Page.Wizard = this;
                newPage.Value.Page.Controller = this.Controller;
                newPage.Value.Page.PageDefinition = newPage.Value.Definition;
                newPage.Value.Page.WizardContainer = this;
                newPage.Value.Page.Enter();
            }
            else
            {
                newPage.Value.Page.ReEnter();
            }

            //Setting BUtton State.
            if (newPage.Value.Definition.IsLast)
            {
                SetButtonState(MethodPageButtonState.EnableNextFinish);
            }

            WidgetPlaceHolder.Content = newPage.Value.View;
        }

        /// <summary>
        /// To Load first page after Method Complete.
        /// </summary>
        private void LoadFirstPage()
        {
            // A page flagged IsFirst in the current list is reused as the completion page; only
            // when none exists are the view's IsLast pages appended to the list.
            PageNode firstPage = this._PageList.Where<PageNode>(p => p.Definition.IsFirst).FirstOrDefault();

            if (firstPage != null)
            {
                this._MethodCompletePage = this._PageList.Find(firstPage);
            }
            else if (MethodWidgetDefinition != null && MethodWidgetDefinition.View != null)
            {
                foreach (IConfigurationElement viewChild in this.MethodWidgetDefinition.View.Children)
                {
                    MethodPageDefinition methodPageDefinition = (MethodPageDefinition)viewChild;

                    // Every IsLast page in the view is appended, and _MethodCompletePage ends up
                    // pointing at the last one found.
                    if (methodPageDefinition.IsLast)
                    {
                        PageNode pg = this.CreatePageNode(methodPageDefinition.Name);
                        _PageList.AddLast(pg);
                        _MethodCompletePage = _PageList.Find(pg);
                    }
                }
            }

            // Clearing Page makes Load build a fresh view and page object and call Enter instead
            // of ReEnter, so the completion page starts from a clean state each time. If no page
            // is marked IsFirst and none in the view is marked IsLast, _MethodCompletePage stays
            // null here.
            if (_MethodCompletePage != null)
            {
                _MethodCompletePage.Value.Page = null;
                Load(_MethodCompletePage);
            }
        }

        /// <summary>
        /// Method to Set value.
        /// </summary>
        /// <param name="key">string as key</param>
        /// <param name="value">value as object</param>
        public void SetValue(string key, object value)
        {
            // Null values are ignored, so SetValue cannot clear a key; an earlier value stays
            // readable.
            if (value == null)
            {
                return;
            }

            Log.Debug("Method : SetValue key: " + key);
            _TempDictionary[key] = value;
        }

        /// <summary>
        /// To Get value of key
        /// </summary>
        /// <param name="key">string</param>
        /// <returns>Object</returns>
        public object GetValue(string key)
        {
            object value = null;
            // A missing key returns null, the same as one never set.
            _TempDictionary.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// To Set Button State
        /// </summary>
        /// <param name="methodPageButtonState">MethodPageButtonState</param>
        public void SetButtonState(MethodPageButtonState methodPageButtonState)
        {
            // Pages may report from other threads; button changes are marshalled to the UI thread
            // with a blocking Invoke.
            if (!Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    ButtonState(methodPageButtonState);
                }));
            }
            else
            {
                ButtonState(methodPageButtonState);
            }            
        }

        /// <summary>
        /// Private method for ButtonState
        /// </summary>
        /// <param name="methodPageButtonState">MethodPageButtonState</param>
        private void ButtonState(MethodPageButtonState methodPageButtonState)
        {
            switch (methodPageButtonState)
            {
                case MethodPageButtonState.Enable:
                    {
                        btnBack.Visibility = System.Windows.Visibility.Visible;
                        btnBack.IsEnabled = false;

                        btnNext.Visibility = System.Windows.Visibility.Visible;
                        btnNext.IsEnabled = true;

                        btnFinish.Visibility = System.Windows.Visibility.Collapsed;
                        btnCancel.Visibility = System.Windows.Visibility.Collapsed;

                        btnHome.Visibility = System.Windows.Visibility.Visible;
                        btnHome.IsEnabled = false;
                    }
                    break;
                // Finish is collapsed and Cancel shown, but Home is left as it was.
                case MethodPageButtonState.DisableAll:
                    {
                        btnBack.Visibility = System.Windows.Visibility.Collapsed;
                        btnNext.Visibility = System.Windows.Visibility.Visible;
                        btnNext.IsEnabled = false;
                        btnFinish.Visibility = System.Windows.Visibility.Collapsed;
                        btnCancel.Visibility = System.Windows.Visibility.Visible;
                        btnCancel.IsEnabled = true;
                    }
                    break;
                case MethodPageButtonState.EnableNextHome:
                    {
                        btnBack.Visibility = System.Windows.Visibility.Visible;
                        btnBack.IsEnabled = true;

                        btnNext.Visibility = System.Windows.Visibility.Visible;
                        btnNext.IsEnabled = true;

                        btnFinish.Visibility = System.Windows.Visibility.Collapsed;

                        btnHome.Visibility = System.Windows.Visibility.Visible;
                        btnHome.IsEnabled = true;
                    }
                    break;
                case MethodPageButtonState.EnableNextCancel:
                    {
                        btnBack.Visibility = System.Windows.Visibility.Collapsed;
                        btnNext.Visibility = System.Windows.Visibility.Visible;
                        btnNext.IsEnabled = true;
                        btnFinish.Visibility = System.Windows.Visibility.Collapsed;
                        btnCancel.Visibility = System.Windows.Visibility.Visible;
                        btnCancel.IsEnabled = true;
                    }
                    break;
                case MethodPageButtonState.EnableNextFinish:
                    {
                        btnBack.Visibility = System.Windows.Visibility.Visible;
                        btnBack.IsEnabled = false;
                        btnNext.Visibility = System.Windows.Visibility.Visible;
                        btnNext.IsEnabled = false;

                        btnHome.Visibility = System.Windows.Visibility.Collapsed;
                        btnHome.IsEnabled = false;
                        btnFinish.Visibility = System.Windows.Visibility.Visible;
                        btnFinish.IsEnabled = true;
                    }
                    break;
                // This and the next case change only IsEnabled and leave visibility as the last
                // full state set it.
                case MethodPageButtonState.CancelButtonState:
                    btnCancel.IsEnabled = false;
                    break;
                case MethodPageButtonState.DisableButtonState:
                    btnBack.IsEnabled = false;
                    btnNext.IsEnabled = false;
                    btnHome.IsEnabled = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// To Implement behavior for next page
        /// </summary>
        public void LoadNextCallbackHandler()
        {
            // Re-enables Next, which OnNextClick disables before handing control to the page, so a
            // second click cannot start another OnNext while one is pending.
            btnNext.IsEnabled = true;
            if (_CurrentPage.Next != null)
            {
                Load(_CurrentPage.Next);
            }
            else
            {
                if (_PageList != null && _PageList.Count > 0)
                {
                    PageNode firstPg = _PageList.FirstOrDefault();

                    if (firstPg != null)
                    {
                        LinkedListNode<PageNode> firstNode = _PageList.Find(firstPg);
                        // Wrapping past the end restarts the first page with a new page object,
                        // rather than calling ReEnter on the existing one.
                        firstNode.Value.Page = null;
                        Load(firstNode);
                    }
                }
            }
        }

        /// <summary>
        /// Add next page
        /// </summary>
        public void LoadNextCallHandler()
        {
            if (_CurrentPage != null && _CurrentPage.Value != null && _CurrentPage.Value.Page != null)
            {
                _CurrentPage.Value.Page.OnNext(LoadNextCallbackHandler);
            }
        }

        /// <summary>
        /// On Method Cancel.
        /// </summary>
        public void OnMethodCancel()
        {
            if (_CurrentPage != null && _CurrentPage.Value != null && _CurrentPage.Value.Page != null)
            {
                // The page's cancel callback only re-enables Next, since the navigation below runs
                // straight after without waiting for it.
                _CurrentPage.Value.Page.OnCancel(() => { btnNext.IsEnabled = true; });
            }

            // Three outcomes: with custom abort the first page in the list is shown again with
            // ReEnter; an aborted method moves to the page after the current one; otherwise the
            // completion page from LoadFirstPage is shown.
            if (_IsCustomMethodAbort)
            {
                if (_PageList != null && _PageList.Count > 0)
                {
                    PageNode firstPg = _PageList.FirstOrDefault();
                    
                    if (firstPg != null)
                    {
                        LinkedListNode<PageNode> firstNode = _PageList.Find(firstPg);
                        Load(firstNode);
                    }
                }
            }
            else
            {
                if (IsMethodAborted)
                {
                    Load(_CurrentPage.Next);
                }
                else
                {
                    this.LoadFirstPage();
                }
            }
        }

        /// <summary>
        /// EventHandling for Back Button
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void OnBackClick(object sender, RoutedEventArgs e)
        {
            if (_CurrentPage != null && _CurrentPage.Value != null && _CurrentPage.Value.Page != null)
            {
                _CurrentPage.Value.Page.OnBack();
            }

            // Load returns without change when there is no previous page, so Back on the first
            // page only runs the page's OnBack.
            Load(_CurrentPage.Previous);
        }

        /// <summary>
        /// EventHandling for Next Button
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void OnNextClick(object sender, RoutedEventArgs e)
        {
            // Next stays disabled until the page calls LoadNextCallbackHandler; a page that never
            // calls it leaves the button disabled.
            btnNext.IsEnabled = false;
            if (_CurrentPage != null && _CurrentPage.Value != null && _CurrentPage.Value.Page != null)
            {
                _CurrentPage.Value.Page.OnNext(LoadNextCallbackHandler);
            }
        }

        /// <summary>
        /// On Finish Click
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void OnFinishClick(object sender, RoutedEventArgs e)
        {
            if (_CurrentPage != null && _CurrentPage.Value != null && _CurrentPage.Value.Page != null)
            {
                _CurrentPage.Value.Page.OnFinish(LoadNextCallbackHandler);
            }
        }

        /// <summary>
        /// On Cancel Click
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            this.OnMethodCancel();
        }

        /// <summary>
        /// On Home Click
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void OnHomeClick(object sender, RoutedEventArgs e)
        {
            // Home takes the same route as Cancel.
            this.OnMethodCancel();
        }

        /// <summary>
        /// Method to Add Dynamic Path
        /// </summary>
        /// <param name="methodPath">path as string</param>
        public void AddDynamicPath(string methodPath)
        {
            // Dynamic pages always go into the "LinearFlow" path, whatever the current method path
            // is, and are appended to the end of the page list.
            MethodPathDefinition methodpath = GetMethodPath("LinearFlow");
            
            if (methodpath != null)
            {
                IList<IConfigurationElement> ListofConfig = methodpath.Children;

                MethodPageNameDefinition methodPageNameDefinition = new MethodPageNameDefinition
                {
                    Name = methodPath
                };

                // A page name already listed under "LinearFlow" is not added again, so repeated
                // calls with the same name change neither the configuration nor the page list.
                if (ListofConfig.Where((PD) => PD.Name.Equals(methodPath)).FirstOrDefault() == null)
                {
                    methodpath.Children.Add(methodPageNameDefinition);

                    AddLast(methodPageNameDefinition.Name);                    
                }
            } 
        }

        /// <summary>
        /// Method to Remove Dynamic Path
        /// </summary>
        public void RemoveDynamicPath()
        {
            MethodPathDefinition methodpath = GetMethodPath("LinearFlow");
            if (methodpath != null)
            {
                // The loop stops at index 1, so the first child of the "LinearFlow" path is kept in
                // both the configuration and the page list; only pages after it are removed,
                // walking from the end so RemoveAt does not shift indexes still to be visited.
                for (int index = methodpath.Children.Count - 1; index > 0; index--)
                {
                    MethodPageNameDefinition methodPageNameDefinition = (methodpath.Children[index] as MethodPageNameDefinition);

                    // If no page in the list has this name, Remove gets null; the child is still
                    // removed from the configuration on the next line.
                    this._PageList.Remove(this._PageList.Where((PL) => PL.Definition.Name.Equals(methodPageNameDefinition.Name)).FirstOrDefault());

                    methodpath.Children.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// MethodWidget method to update method even event.
        /// </summary>
        /// <param name="isEnable">bool</param>
        /// <param name="subTitle">string</param>
        public void UpdateMethodEvent(bool isEnable, string subTitle = "")
        {
            if (_UpdateMethodEventHandler != null)
            {
                _UpdateMethodEventHandler(isEnable, subTitle);
            }
        }

        /// <summary>
        /// Dispose all objects in the class.
        /// </summary>
        /// <param name="isDisposable">Pass a value can be false.</param>
        protected override void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
                if (btnBack != null)
                {
                    btnBack.Click -= OnBackClick;
                }

                if (btnCancel != null)
                {
                    btnCancel.Click -= OnCancelClick;
                }

                if (btnFinish != null)
                {
                    btnFinish.Click -= OnFinishClick;
                }

                if (btnNext != null)
                {
                    btnNext.Click -= OnNextClick;
                }

                if (btnHome != null)
                {
                    btnHome.Click -= OnHomeClick;
                }

                if (_PageList != null)
                {
                    // Pages are disposed before the temporary values, so a page's Dispose can
                    // still read shared values.
                    foreach (PageNode pageNode in _PageList)
                    {
                        if (pageNode != null)
                        {
                            pageNode.Dispose();
                        }
                    }

                    _PageList.Clear();
                    _PageList = null;
                }

                if (_TempDictionary != null)
                {
                    // Shared values that are IDisposable are disposed here, so a value handed in
                    // with SetValue belongs to this widget once stored.
                    foreach (KeyValuePair<string, object> entry in _TempDictionary)
                    {
                        if (entry.Value != null)
                        {
                            IDisposable disposable = entry.Value as IDisposable;
                            if (disposable != null)
                            {
                                disposable.Dispose();
                            }

                            disposable = null;
                        }
                    }

                    _TempDictionary.Clear();
                    _TempDictionary = null;
                }

                if (Controller != null)
                {
                    // The controller is taken off the device only when one exists, before the view
                    // and references are cleared.
                    this.Device.RemoveWidget(this.Controller);
                }

                WidgetPlaceHolder.Content = null;

                if (_CurrentPage != null)
                {
                    _CurrentPage = null;
                }

                if (_MethodCompletePage != null)
                {
                    _MethodCompletePage = null;
                }

                if (MethodWidgetDefinition != null)
                {
                    MethodWidgetDefinition = null;
                }
            }

            base.Dispose(isDisposable);
        }
    }
}
