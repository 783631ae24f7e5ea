// Stand-in for Microsoft.Ink (the Tablet PC ink library), which no package registry here serves:
// only the members that the Pegasus library calls. Ink keeps its strokes' points and saves them
// as text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

namespace Microsoft.Ink
{
    public enum PersistenceFormat
    {
        InkSerializedFormat,
        Base64InkSerializedFormat
    }

    public class DrawingAttributes
    {
        public float Width;
    }

    public class Stroke
    {
        private Point[] points;
        private DrawingAttributes drawingAttributes = new DrawingAttributes();

        internal Stroke(Point[] points)
        {
            this.points = (Point[])points.Clone();
        }

        public DrawingAttributes DrawingAttributes
        {
            get { return drawingAttributes; }
        }

        internal Point[] Points
        {
            get { return points; }
        }

        public void Transform(Matrix transform)
        {
            transform.TransformPoints(points);
        }
    }

    public class Strokes : List<Stroke>
    {
    }

    public class Ink
    {
        private readonly List<Stroke> strokes = new List<Stroke>();

        public Strokes CreateStrokes()
        {
            return new Strokes();
        }

        public Stroke CreateStroke(Point[] points)
        {
            Stroke stroke = new Stroke(points);
            strokes.Add(stroke);
            return stroke;
        }

        /// <summary>
        /// Base64InkSerializedFormat gives a 7-byte header, then the points of every stroke
        /// (x and y as 32-bit little-endian integers, a stroke's point count first) as base64
        /// text, padded with zero bytes.
        /// </summary>
        public byte[] Save(PersistenceFormat format)
        {
            List<byte> data = new List<byte>();
            foreach (Stroke stroke in strokes)
            {
                data.AddRange(BitConverter.GetBytes(stroke.Points.Length));
                foreach (Point p in stroke.Points)
                {
                    data.AddRange(BitConverter.GetBytes(p.X));
                    data.AddRange(BitConverter.GetBytes(p.Y));
                }
            }
            List<byte> saved = new List<byte>(Encoding.ASCII.GetBytes("base64:"));
            saved.AddRange(Encoding.ASCII.GetBytes(Convert.ToBase64String(data.ToArray())));
            saved.AddRange(new byte[4]);
            return saved.ToArray();
        }
    }
}
