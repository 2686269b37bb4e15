using System;
using System.Collections.Generic;
using System.Linq;

namespace DuplicateFileDeleter.Controls
{
    /// <summary>
    /// Squarified treemap layout (Bruls, Huizing, van Wijk): splits a rectangle into one tile per
    /// value, each tile's area proportional to its value, with tiles kept close to square. Kept free
    /// of WPF types so the math can be used and checked on its own.
    /// </summary>
    public static class TreeMapLayout
    {
        /// <summary>
        /// One rectangle { x, y, width, height } per value, in the order given (give them biggest
        /// first for the best shapes). Values of 0 or less get an empty tile.
        /// </summary>
        public static List<double[]> Squarify(IList<long> values, double x, double y, double width, double height, long total = 0)
        {
            var result = values.Select(v => new double[] { x, y, 0, 0 }).ToList();
            if (total <= 0)
            {
                total = values.Where(v => v > 0).Sum();
            }
            if (total <= 0 || width <= 0 || height <= 0)
            {
                return result;
            }

            var scale = width * height / total;
            var row = new List<int>();
            var rowAreas = new List<double>();
            for (var i = 0; i < values.Count; i++)
            {
                if (values[i] <= 0)
                {
                    continue;
                }
                var area = values[i] * scale;
                var side = Math.Min(width, height);
                if (row.Count == 0 || Worst(rowAreas.Concat(new[] { area }).ToList(), side) <= Worst(rowAreas, side))
                {
                    row.Add(i);
                    rowAreas.Add(area);
                    continue;
                }
                LayoutRow(row, rowAreas, result, ref x, ref y, ref width, ref height);
                row.Clear();
                rowAreas.Clear();
                row.Add(i);
                rowAreas.Add(area);
            }
            if (row.Count > 0)
            {
                LayoutRow(row, rowAreas, result, ref x, ref y, ref width, ref height);
            }
            return result;
        }

        /// <summary>
        /// The worst (largest) aspect ratio of the tiles of a row of the given areas laid along a
        /// side of the given length; 1 is a square.
        /// </summary>
        public static double Worst(IList<double> areas, double side)
        {
            if (areas.Count == 0)
            {
                return double.MaxValue;
            }
            var sum = areas.Sum();
            var sideSquared = side * side;
            var sumSquared = sum * sum;
            return areas.Max(a => Math.Max(sideSquared * a / sumSquared, sumSquared / (sideSquared * a)));
        }

        /// <summary>
        /// Lays a row along the shorter side of the free rectangle and shrinks it by the row.
        /// </summary>
        private static void LayoutRow(List<int> row, List<double> areas, List<double[]> result,
            ref double x, ref double y, ref double width, ref double height)
        {
            var sum = areas.Sum();
            if (width >= height)
            {
                // A column at the left, as high as the free rectangle.
                var columnWidth = Math.Min(sum / height, width);
                var top = y;
                for (var i = 0; i < row.Count; i++)
                {
                    var tileHeight = areas[i] / columnWidth;
                    result[row[i]] = new[] { x, top, columnWidth, tileHeight };
                    top += tileHeight;
                }
                x += columnWidth;
                width -= columnWidth;
            }
            else
            {
                // A row at the top, as wide as the free rectangle.
                var rowHeight = Math.Min(sum / width, height);
                var left = x;
                for (var i = 0; i < row.Count; i++)
                {
                    var tileWidth = areas[i] / rowHeight;
                    result[row[i]] = new[] { left, y, tileWidth, rowHeight };
                    left += tileWidth;
                }
                y += rowHeight;
                height -= rowHeight;
            }
        }
    }
}
