using System;
using System.Collections.Generic;

/// <summary>
/// The Web Mercator projection of map pictures: at zoom z the world is 256 * 2^z pixels wide.
/// </summary>
public static class MercatorProjection
{
	private const double TileSize = 256;

	/// <summary>
	/// The north-east, then the south-west corner of a width x height pixel map around center.
	/// </summary>
	public static List<Coordinates> GetCorners (Coordinates center, int zoom, int width, int height)
	{
		double scale = Math.Pow (2, zoom);
		double x = (center.lng + 180) / 360 * TileSize;
		double sin = Math.Sin (center.lat * Math.PI / 180);
		double y = (0.5 - Math.Log ((1 + sin) / (1 - sin)) / (4 * Math.PI)) * TileSize;
		return new List<Coordinates> {
			FromPoint (x + width / 2.0 / scale, y - height / 2.0 / scale),
			FromPoint (x - width / 2.0 / scale, y + height / 2.0 / scale)
		};
	}

	private static Coordinates FromPoint (double x, double y)
	{
		double n = Math.PI - 2 * Math.PI * y / TileSize;
		return new Coordinates ((float)(Math.Atan (Math.Sinh (n)) * 180 / Math.PI), (float)(x / TileSize * 360 - 180));
	}
}
