using System;
using System.Collections.Generic;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
#if SILVERLIGHT
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
#else
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
#endif

namespace BQuiz.WPF.ViewModels
{
    /// <summary>
    /// This class contains references to objects in the application,
    /// exposed as public static properties.
    /// Because these properties are static,
    /// they are available everywhere in the application.
    /// </summary>
    public class VMLocator
    {
        private List<object> _intanceList = new List<object>();
        private static VMLocator _singleton;

        static VMLocator()
        {
            _singleton = new VMLocator();
        }

        private List<object> InstanceList
        {
            get { return _singleton._intanceList; }
            set { _singleton._intanceList = value; }
        }

        public static object Instantiate<T>(bool reuseInstance = false)
        {
            T localInstance;

            //For designer, let only one instance of each ViewModel be instantiated
            if (ViewModelBase.IsInDesignModeStatic || reuseInstance)
            {
                foreach (var instance in _singleton._intanceList)
                {
                    if (instance is T)
                        return instance;
                }
            }

            localInstance = Activator.CreateInstance<T>();

            if (ViewModelBase.IsInDesignModeStatic || reuseInstance)
            {
                _singleton._intanceList.Add(localInstance);
            }

            return localInstance;

        }

        public static VMRound VMRound
        {
            get
            {
                return (VMRound)Instantiate<VMRound>();
            }
        }

        public static VMRespondQuestion VMRespondQuestion
        {
            get
            {
                return (VMRespondQuestion)Instantiate<VMRespondQuestion>();
            }
        }

        public static VMGameSetup VMGameSetup
        {
            get
            {
                return (VMGameSetup)Instantiate<VMGameSetup>();
            }
        }

    }
}
