/*
 * Builds one read-only table row as a Border for a blacklist or VIP entry: a WrapPanel of
 * fixed-width grids for order number, nickname, reason and time, followed by an edit button and a
 * delete button. The constructor creates every control, so the mouse handlers and refresh methods
 * can use the text boxes without null checks. RefreshModel or RefreshVipModel copies an entry into
 * the boxes and keeps it in element or vipElement. The isEditor flag, also exposed as IsEditor,
 * turns off hover highlighting and gives the nickname and reason boxes a text cursor. A double
 * click is passed out through the OnMouseDoubleLeftButtonDown delegate.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DanmuPro.Model;
using CalabashTools;

namespace DanmuPro.ViewModel
{
    public class ListElementViewModel : System.Windows.Controls.Border
    {
        /// <summary>
        /// Entry last passed to RefreshModel; it stays null for a row filled only through
        /// RefreshVipModel.
        /// </summary>
        internal BlacklistSettingModel.Element element;

        /// <summary>
        /// Entry last passed to RefreshVipModel; it stays null for a row filled only through
        /// RefreshModel.
        /// </summary>
        internal ViplistSettingModel.Element vipElement;
      
        /// <summary>
        /// Both mouse handlers read this field, and the IsEditor property reads and writes the same
        /// field, so setting either one has the same effect. Nothing in this class changes it.
        /// </summary>
        public bool isEditor = false;

        //事件定义    
        public delegate void MouseDoubleLeftButtonDown();
        /// <summary>
        /// Single callback raised by the left-button handler when ClickCount is 2; if no callback
        /// is assigned, a double click is ignored.
        /// </summary>
        public MouseDoubleLeftButtonDown OnMouseDoubleLeftButtonDown;
        
        /// <summary>
        /// _wrapPanel becomes the Border's Child and holds the four grids and then
        /// _wrapPanelOperation, in that left-to-right order.
        /// </summary>
        WrapPanel _wrapPanel = null;
        WrapPanel _wrapPanelOperation = null;
        Grid _orderNumGrid = null;
        Grid _nickNameGrid = null;
        Grid _addReasonGrid = null;
        Grid _addTimeGrid = null;

        /// <summary>
        /// These are public so the owner can reach the row's controls; EditorButton gets no Click
        /// handler in this class.
        /// </summary>
        public TextBox OrderNumTextBox = null;
        public TextBox NickNameTextBox = null;
        public TextBox AddReasonTextBox = null;
        public TextBox AddTimeTextBox = null;
        public Button EditorButton = null;
        public Button DeleteButton = null;

      

        public ListElementViewModel()
        {
            InitBorder();
        }

        /// <summary>
        /// 初始化布局
        /// </summary>
        internal void InitBorder()
        {
            // InitBorderChild must run first, because Child is assigned the panel that it creates.
            InitBorderChild();

            this.Child = _wrapPanel;

            this.BorderThickness = new System.Windows.Thickness(0);
            this.BorderBrush = System.Windows.Media.Brushes.Black;
            this.Height = 28;

           

            this.Cursor = System.Windows.Input.Cursors.Arrow;
           
            // The enter and leave handlers work as a pair: enter paints the highlight and leave
            // clears it, both only while isEditor is false.
            this.MouseEnter += new MouseEventHandler(ListElementViewModel_MouseEnter);

            this.MouseLeave += new MouseEventHandler(ListElementViewModel_MouseLeave);

            this.MouseLeftButtonDown += ListElementViewModel_MouseLeftButtonDown;
        }

        private void ListElementViewModel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // ClickCount is 2 on the second press of a double click, so the first press does
            // nothing here, and a third rapid press (ClickCount 3) does not fire the callback
            // again.
            if (e.ClickCount == 2 && OnMouseDoubleLeftButtonDown != null)
            {
                OnMouseDoubleLeftButtonDown();
            }
        }

        private void ListElementViewModel_MouseLeave(object sender, MouseEventArgs e)
        {
            // In editor mode, leaving changes nothing, so a highlight painted before editing began
            // stays until isEditor is cleared and the mouse leaves again.
            if (!isEditor)
            {
                this.Background = Brushes.Transparent;
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        private void ListElementViewModel_MouseEnter(object sender, MouseEventArgs e)
        {
            if (!isEditor)
            {
                System.Windows.Media.Color color = ColorUtils.Convert("#FFF1F1F1");
                this.Background = new SolidColorBrush(color);
                this.Cursor = Cursors.Arrow;
                // Each text box carries its own Cursor, so each is reset here; otherwise a box
                // would keep the IBeam from an earlier editor-mode hover.
                this.NickNameTextBox.Cursor = Cursors.Arrow;
                this.AddReasonTextBox.Cursor = Cursors.Arrow;
                this.AddTimeTextBox.Cursor = Cursors.Arrow;
                this.OrderNumTextBox.Cursor = Cursors.Arrow;
            }
            else
            {
                // Only the nickname and reason boxes get the text cursor; the order number and
                // time boxes keep whatever cursor they last had.
                this.NickNameTextBox.Cursor = Cursors.IBeam;
                this.AddReasonTextBox.Cursor = Cursors.IBeam;
            }
        }

       
        /// <summary>
        ///  初始化border1内部的child布局
        /// </summary>
        private void InitBorderChild()
        {
            // GetTextBoxGird gives each grid a width of 50 and a right margin of 10. The order
            // grid keeps that width and the others are widened, so with the 5-unit left margin the
            // row spans 5 + 50 + 130 + 230 + 120 + 4 × 10 + 120 = 695 units.
            this._orderNumGrid = GetTextBoxGird();
            this._orderNumGrid.Width = 50;
            this._nickNameGrid = GetTextBoxGird();
            this._nickNameGrid.Width = 130;
            this._addReasonGrid = GetTextBoxGird();
            this._addReasonGrid.Width = 230;
            this._addTimeGrid = GetTextBoxGird();
            this._addTimeGrid.Width = 120;

            this.OrderNumTextBox = GetTextBox();
            this.OrderNumTextBox.Background = Brushes.Transparent;
            this.NickNameTextBox = GetTextBox();
            // The nickname box is 100 wide inside its 130-wide grid; the other boxes are
            // left-aligned without a width, so they size to their text.
            this.NickNameTextBox.Width = 100;
            this.AddReasonTextBox = GetTextBox();
            this.AddTimeTextBox = GetTextBox();
            this.AddTimeTextBox.Background = Brushes.Transparent;
            this.EditorButton = GetButton();
            this.DeleteButton = GetButton();

            this.EditorButton.Content = Encrypt.TEXT("编辑");
            this.DeleteButton.Content = Encrypt.TEXT("删除");
            // Only the delete button gets a handler in this class.
            this.DeleteButton.Click += new RoutedEventHandler(delete_Click);

            _wrapPanel = new WrapPanel();
            _wrapPanel.Margin = new System.Windows.Thickness(5, 3.8, 0, 0);
            _wrapPanelOperation = new WrapPanel();
            _wrapPanelOperation.Width = 120;
            _wrapPanelOperation.VerticalAlignment = VerticalAlignment.Center;

            _orderNumGrid.Children.Add(OrderNumTextBox);
            _nickNameGrid.Children.Add(NickNameTextBox);
            _addReasonGrid.Children.Add(AddReasonTextBox);
            _addTimeGrid.Children.Add(AddTimeTextBox);


            _wrapPanelOperation.Children.Add(EditorButton);
            _wrapPanelOperation.Children.Add(DeleteButton);

            _wrapPanel.Children.Add(this._orderNumGrid);
            _wrapPanel.Children.Add(this._nickNameGrid);
            _wrapPanel.Children.Add(this._addReasonGrid);
            _wrapPanel.Children.Add(this._addTimeGrid);
            _wrapPanel.Children.Add(this._wrapPanelOperation);
        }

        private void delete_Click(object sender, RoutedEventArgs e)
        {
            // Content is compared with Equals against the label from Encrypt.TEXT, so the edit
            // button is relabelled only while the delete button shows the 取消 label; this class
            // never sets that label itself.
            if (DeleteButton.Content.Equals(Encrypt.TEXT("取消")))
            {
                this.EditorButton.Content = Encrypt.TEXT("编辑");
            }
        }



        /// <summary>
        /// 是否编辑中
        /// </summary>
        public bool IsEditor { get => isEditor; set => isEditor = value; }

        /// <summary>
        /// 获取内容布局
        /// </summary>
        /// <returns></returns>
        internal Grid GetTextBoxGird()
        {
            // A width of 50 is the default that callers override; the right margin of 10 is the
            // gap between columns.
            Grid gd = new Grid()
            {
                Width = 50,
                Margin = new Thickness(0, 0, 10, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
            return gd;
        }

        /// <summary>
        /// 获取文本框
        /// </summary>
        /// <returns></returns>
        internal TextBox GetTextBox()
        {
            TextBox textBox = new TextBox()
            {
                IsReadOnly = true,
                BorderThickness = new Thickness(0),
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                FontSize = 12
            };
            Color color = ColorUtils.Convert("#FF606264");
            textBox.Foreground = new SolidColorBrush(color);
            // MaxLines limits each box's height to one line, which fits the fixed 28-unit row
            // height.
            textBox.MaxLines = 1;
            textBox.Background = Brushes.Transparent;
            return textBox;
        }

        /// <summary>
        /// 获取编辑、删除按钮
        /// </summary>
        /// <returns></returns>
        internal Button GetButton()
        {
            Button button = new Button();
            // FindResource runs before the button is in any tree, so "ButtonStyle_white" has to
            // resolve from application or theme resources; FindResource throws if the key is not
            // found.
            button.Style = button.FindResource("ButtonStyle_white") as Style;
            button.HorizontalAlignment = HorizontalAlignment.Left;
            button.Height = 20;
            // Two 45-wide buttons, each with a 5-unit right margin, take 100 of the 120-wide
            // operation panel, so both fit on one line.
            button.Width = 45;
            button.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            button.Margin = new Thickness(0, 0, 5, 0);
            Color color = new Color();
            color = ColorUtils.Convert("#FF606264");
            button.Foreground = new SolidColorBrush(color);
            return button;
        }
       

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="element"></param>
        internal void RefreshModel(BlacklistSettingModel.Element element)
        {
            // OrderNumTextBox is not filled here.
            this.element = element;
            NickNameTextBox.Text = element.Name;
            AddReasonTextBox.Text = element.Reason;
            // CreateStamp is cast to int before it goes to DateTimeBLL.Format2Date, and the result
            // is shown through ToString.
            AddTimeTextBox.Text = DateTimeBLL.Format2Date((int)element.CreateStamp).ToString();

            NickNameTextBox.ToolTip = element.Name;
            // If Reason is null or empty, the reason tooltip keeps whatever it held from an
            // earlier refresh.
            if (!string.IsNullOrEmpty(element.Reason))
            {
                // A break goes in at every 20th index of the growing string, counting the inserted
                // newline characters, in a copy for the tooltip; element.Reason stays as stored.
                // With a two-character newline, a 45-character reason breaks before its original
                // characters 20 and 38.
                string reason = element.Reason;
                for (int i = 0; i < reason.Length; i++)
                {
                    if (i != 0 && i % 20 == 0)
                    {
                        reason = reason.Insert(i, Environment.NewLine);
                    }
                }
                AddReasonTextBox.ToolTip = reason;
            }
        }

        /// <summary>
        /// Same steps as RefreshModel for a VIP entry. The wrapping here likewise goes only into
        /// the tooltip.
        /// </summary>
        internal void RefreshVipModel(ViplistSettingModel.Element vipElement)
        {
            // Only vipElement is set; element keeps whatever value it had.
            this.vipElement = vipElement;
            NickNameTextBox.Text = vipElement.Name;
            AddReasonTextBox.Text = vipElement.Reason;
            AddTimeTextBox.Text = DateTimeBLL.Format2Date((int)vipElement.CreateStamp).ToString();
            NickNameTextBox.ToolTip = vipElement.Name;
            if (!string.IsNullOrEmpty(vipElement.Reason))
            {
                string reason = vipElement.Reason;
                for (int i = 0; i < reason.Length; i++)
                {
                    if (i != 0 && i % 20 == 0)
                    {
                        reason = reason.Insert(i, Environment.NewLine);
                    }
                }
                AddReasonTextBox.ToolTip = reason;
            }
        }
    }
}
