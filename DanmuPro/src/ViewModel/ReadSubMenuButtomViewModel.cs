/*
 * Derives from NotificationObject. Each read of RemoveReadSubMenu builds a new DelegateCommand
 * that only writes "get." to the console, and the setter and constructor likewise only write to
 * the console.
 */
using Microsoft.Practices.Prism.Commands;
using System;
using System.Windows.Input;

namespace DanmuPro.ViewModel
{
    class ReadSubMenuButtomViewModel : NotificationObject
    {
        internal ICommand RemoveReadSubMenu
        {
            get
            {
                return new DelegateCommand<string>(e =>
                {
                    Console.WriteLine("get.");
                });
            }

            set { Console.WriteLine("set."); }
        }

        internal ReadSubMenuButtomViewModel()
        {
            Console.WriteLine("RemoveReadSubMenu init.");
        }
    }
}
