// Stand-in for Silverlight's System.Windows.Media, .Media.Imaging and System.Windows.Shapes:
// brushes and colours keep their values, transforms keep their offsets. Nothing is rendered.
using System;
using System.Collections.ObjectModel;

namespace System.Windows.Media
{
    public struct Color : IEquatable<Color>
    {
        private byte a, r, g, b;

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            Color color;
            color.a = a;
            color.r = r;
            color.g = g;
            color.b = b;
            return color;
        }

        public bool Equals(Color other)
        {
            return a == other.a && r == other.r && g == other.g && b == other.b;
        }

        public override bool Equals(object obj)
        {
            return obj is Color && Equals((Color)obj);
        }

        public override int GetHashCode()
        {
            return (a << 24) | (r << 16) | (g << 8) | b;
        }

        public static bool operator ==(Color left, Color right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(Color left, Color right)
        {
            return !left.Equals(right);
        }
    }

    public static class Colors
    {
        public static Color Transparent
        {
            get { return Color.FromArgb(0, 255, 255, 255); }
        }

        public static Color Green
        {
            get { return Color.FromArgb(255, 0, 128, 0); }
        }

        public static Color Cyan
        {
            get { return Color.FromArgb(255, 0, 255, 255); }
        }

        public static Color Orange
        {
            get { return Color.FromArgb(255, 255, 165, 0); }
        }

        public static Color Purple
        {
            get { return Color.FromArgb(255, 128, 0, 128); }
        }

        public static Color White
        {
            get { return Color.FromArgb(255, 255, 255, 255); }
        }

        public static Color Yellow
        {
            get { return Color.FromArgb(255, 255, 255, 0); }
        }
    }

    public abstract class Brush : DependencyObject
    {
    }

    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public abstract class ImageSource : DependencyObject
    {
    }

    public abstract class Transform : DependencyObject
    {
    }

    public sealed class TranslateTransform : Transform
    {
        public double X { get; set; }

        public double Y { get; set; }
    }

    public sealed class TransformCollection : Collection<Transform>
    {
    }

    public sealed class TransformGroup : Transform
    {
        private readonly TransformCollection children = new TransformCollection();

        public TransformCollection Children
        {
            get { return children; }
        }
    }

    /// <summary>No template is applied and no visual tree is built here, so an element has no
    /// visual child to return.</summary>
    public static class VisualTreeHelper
    {
        public static DependencyObject GetChild(DependencyObject reference, int childIndex)
        {
            return null;
        }
    }
}

namespace System.Windows.Media.Imaging
{
    /// <summary>Nothing is downloaded or decoded.</summary>
    public class BitmapImage : ImageSource
    {
        /// <summary>
        /// The URI is dropped and there is no UriSource to read back. Silverlight's BitmapImage
        /// keeps it.
        /// </summary>
        public BitmapImage(Uri uriSource)
        {
        }
    }
}

namespace System.Windows.Shapes
{
    using System.Windows.Media;

    public abstract class Shape : FrameworkElement
    {
        public Brush Fill { get; set; }
    }

    public sealed class Ellipse : Shape
    {
    }

    public sealed class Rectangle : Shape
    {
    }
}
