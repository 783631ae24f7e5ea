using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Pegasus.Components;

namespace FenmeNix.Tests
{
    // A FenmeNix board as Program starts it, with the controls and fields the tests look at.
    class Board
    {
        public readonly global::FenmeNix.FenmeNix Form;

        public Board()
        {
            Form = new global::FenmeNix.FenmeNix();
            Form.Show();
            Ui.Until(() => Form.IsHandleCreated);
        }

        public T Get<T>(string name) where T : Control
        {
            return Ui.Find<T>(Form, name);
        }

        public void Click(string button)
        {
            Get<Button>(button).PerformClick();
        }

        public Bitmap Img { get { return Ui.Field<Bitmap>(Form, "img"); } }
        public Pen Pen { get { return Ui.Field<Pen>(Form, "pen"); } }
        public PegasusPen Pegasus { get { return Ui.Field<PegasusPen>(Form, "pegasusPen"); } }
        public string Log { get { return Get<RichTextBox>("richTextBox").Text; } }
        public bool Online { get { return Get<Button>("online").BackColor == Color.Green; } }

        public bool Pixel(int x, int y, Color c)
        {
            return Img.GetPixel(x, y).ToArgb() == c.ToArgb();
        }

        // Whether the colour is at (x, y) or a pixel beside it.
        public bool Near(int x, int y, Color c)
        {
            return Pixel(x - 1, y, c) || Pixel(x, y, c) || Pixel(x + 1, y, c);
        }

        // Where a point of the window is on the board's image, which is stretched over it.
        public Point OnImage(int x, int y)
        {
            return new Point(x * Img.Width / Form.ClientRectangle.Width, y * Img.Height / Form.ClientRectangle.Height);
        }

        // Draws with the mouse on the board, as the picture box reports it.
        public void Draw(params Point[] points)
        {
            PictureBox box = Get<PictureBox>("pictureBox");
            Ui.Raise(box, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, points[0].X, points[0].Y, 0));
            foreach (Point p in points)
                Ui.Raise(box, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, p.X, p.Y, 0));
            Ui.Raise(box, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, points[points.Length - 1].X, points[points.Length - 1].Y, 0));
        }

        // Connects a to b over 127.0.0.1, b accepting.
        public static void Connect(Board a, Board b)
        {
            b.Get<CheckBox>("acceptInboundConnection").Checked = true;
            a.Get<TextBox>("remoteHost").Text = "127.0.0.1";
            System.Threading.Thread.Sleep(200);
            a.Click("connectButton");
            Ui.Until(() => a.Online && b.Online);
        }

        // A folder of its own: the file dialog opens where the last file was chosen, and there
        // Mono's thumbnails of image files can deadlock the dialog's thread as it closes.
        public static string NewFile(string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, name);
        }

        public static string Image(Color c, int width = 100, int height = 100)
        {
            string file = NewFile("image.img");
            using (Bitmap bmp = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bmp)) g.Clear(c);
                bmp.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            }
            return file;
        }
    }
}
