using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

namespace FenmeNix
{
    /// <summary>
    /// A packet sent between two boards: a command with its data, or a line from a to b.
    /// </summary>
    [Serializable]
    public class MyPacket
    {
        public enum CommandType { CLEAR, IMG_LOAD, IMG_LOAD_TEST_SHEET, CURSOR, HIDE_CURSOR, PAGE_PORTRAIT, PAGE_BORDER, VERSION, PING, PONG };

        public bool isCommand;
        public CommandType command;
        public object data;
        public Point a;
        public Point b;

        // System.Drawing.Pen can't be serialized, so the line carries what draws it.
        private Color penColor;
        private float penWidth;
        private LineCap penEndCap;

        public MyPacket(CommandType command)
        {
            isCommand = true;
            this.command = command;
        }

        public MyPacket(CommandType command, object data) : this(command)
        {
            this.data = data;
        }

        public MyPacket(Point a, Point b, Pen pen)
        {
            isCommand = false;
            this.a = a;
            this.b = b;
            penColor = pen.Color;
            penWidth = pen.Width;
            penEndCap = pen.EndCap;
        }

        public Pen pen
        {
            get
            {
                Pen p = new Pen(penColor, penWidth);
                p.EndCap = penEndCap;
                return p;
            }
        }
    }

    [Serializable]
    public class CursorPacket
    {
        public Point point;
        public Size size;

        public CursorPacket(Point point, Size size)
        {
            this.point = point;
            this.size = size;
        }
    }

    [Serializable]
    public class CleatPacket
    {
        public Color color;
        public bool border;
        public bool portrait;
    }

    /// <summary>
    /// Lets the packet reader build only the types that the packets above are made of; any other
    /// type in what a peer sends stops the read before an object of it is made.
    /// </summary>
    public class PacketBinder : SerializationBinder
    {
        private static readonly Type[] packetTypes = { typeof(MyPacket), typeof(MyPacket.CommandType), typeof(CursorPacket),
            typeof(CleatPacket), typeof(Point), typeof(Size), typeof(Color), typeof(LineCap), typeof(Bitmap) };

        public override Type BindToType(string assemblyName, string typeName)
        {
            foreach (Type type in packetTypes)
            {
                if (type.FullName == typeName)
                    return type;
            }
            throw new SerializationException("Nem csomag típus: " + typeName);
        }
    }
}
