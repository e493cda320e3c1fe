/*
 * Example of the control library: the controls the program does not use. A FormReDraw window with
 * an ImageSelectButton that a click checks and unchecks, and a list that ItemComparer sorts by the
 * clicked column (the second column in reverse).
 */
using System;
using System.Windows.Forms;
using _pelroRo;
using _pelroRo.UserControls.BaseControls;
using Sorting;

namespace ControlsExample
{
    public class ExampleForm : FormReDraw
    {
        [STAThread]
        public static void Main()
        {
            Application.Run(new ExampleForm());
        }

        public ExampleForm()
        {
            ImageSelectButton button = new ImageSelectButton(null, null, "Select");
            button.Dock = DockStyle.Top;
            button.Click += (s, e) => button.Text = button.IsChecked ? "Selected" : "Select";
            ListView list = new ListView();
            list.Dock = DockStyle.Fill;
            list.View = View.Details;
            list.Columns.Add("Name", 100);
            list.Columns.Add("Size", 100);
            foreach (string[] row in new[] { new[] { "b.jpg", "2" }, new[] { "a.jpg", "3" }, new[] { "c.jpg", "1" } })
            {
                ListViewItem item = new ListViewItem(row);
                foreach (ListViewItem.ListViewSubItem sub in item.SubItems)
                    sub.Tag = sub.Text;
                list.Items.Add(item);
            }
            list.ColumnClick += (s, e) => list.ListViewItemSorter = new ItemComparer(e.Column);
            Controls.Add(list);
            Controls.Add(button);
            Text = "Controls";
        }
    }
}
