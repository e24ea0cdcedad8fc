/*
 * Shows a dialog that sizes itself to its content and opens centred on the screen, with wrapped
 * text above a right-aligned row holding OK and Cancel buttons. Cancel starts collapsed and
 * appears only after CancelVisibility is set. Each button closes the window first and then raises
 * its own event. Controller.MessageBox sets Title and Text and calls Show, which returns without
 * waiting for a click.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Pr0fileEditorForms;

namespace Zalvazo.Branding.Mainstream
{
    /// <summary>
    /// A message with an OK button and, when asked for, a Cancel button; either one closes it.
    /// </summary>
    public class MessageBox : Window
    {
        private readonly TextBlock m_text = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(10) };
        private readonly Button m_ok = new Button { Content = Localize.OK, Margin = new Thickness(5) };
        /// <summary>
        /// A collapsed button takes no space, so OK sits alone at the right edge until Cancel is
        /// made visible.
        /// </summary>
        private readonly Button m_cancel = new Button { Content = Localize.Cancel, Margin = new Thickness(5), Visibility = Visibility.Collapsed };

        public MessageBox()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // Close runs before OkClick is raised, so handlers of either event run after the
            // window has been closed.
            m_ok.Click += (sender, e) => { Close(); OkClick?.Invoke(this, EventArgs.Empty); };
            m_cancel.Click += (sender, e) => { Close(); CancelClick?.Invoke(this, EventArgs.Empty); };

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(m_ok);
            buttons.Children.Add(m_cancel);
            StackPanel panel = new StackPanel();
            panel.Children.Add(m_text);
            panel.Children.Add(buttons);
            Content = panel;
        }

        public event EventHandler OkClick;

        public event EventHandler CancelClick;

        public string Text
        {
            get { return m_text.Text; }
            set { m_text.Text = value; }
        }

        /// <summary>
        /// The visibility of each button is set independently.
        /// </summary>
        public Visibility OkVisibility
        {
            get { return m_ok.Visibility; }
            set { m_ok.Visibility = value; }
        }

        public Visibility CancelVisibility
        {
            get { return m_cancel.Visibility; }
            set { m_cancel.Visibility = value; }
        }
    }
}
