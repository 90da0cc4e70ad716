/*
 * Carries the target URL, frame name, navigation context and an automation object for a navigation
 * that handlers can stop through the inherited Cancel flag; every field is set once in the
 * constructor.
 */
using System;
using System.ComponentModel;

namespace IReaper.Browser
{
    class BrowserExtendedNavigatingEventArgs : CancelEventArgs
    {
        Uri _Url;
        string _Frame;
        UrlContext navigationContext;
        object _pDisp;
        public Uri Url { get { return _Url; } }
        public string Frame { get { return _Frame; } }
        public UrlContext NavigationContext { get { return navigationContext; } }
        public object AutomationObject { get { return _pDisp; } set { _pDisp = value; } }
        public BrowserExtendedNavigatingEventArgs(object automation
            , Uri url, string frame, UrlContext navigationContext)
        {
            _Url = url; _Frame = frame; this.navigationContext = navigationContext;
            this._pDisp=automation;
        }
    }

}
