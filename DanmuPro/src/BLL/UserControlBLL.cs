/*
 * Switches a group of WPF check boxes between their enabled and disabled looks through an
 * extension method on List<CheckBox>. A null or empty list is left alone. Each box gets IsEnabled,
 * a style looked up by resource key, and normal font weight.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace DanmuPro.BLL
{
    static class UserControlBLL
    {
        internal static void ChangeStackPanelStyle(this List<CheckBox> checkBoxList, bool isChecked)
        {
            if (checkBoxList == null || checkBoxList.Count == 0)
            {
                return;
            }

            for (int i = 0; i < checkBoxList.Count; i++)
            {
                CheckBox item = checkBoxList[i];
                item.IsEnabled = isChecked;
                if (isChecked)
                {
                    // FindResource throws if the key cannot be resolved from the box's resource
                    // scope. The "as" cast leaves Style null if the resource found is not a Style.
                    item.Style = item.FindResource("CheckBox") as Style;
                 }
                else
                {
                    item.Style = item.FindResource("EnableCheckBox") as Style; 
                }
                item.FontWeight = FontWeights.Normal;
       
            }
            
        }
    }
}
