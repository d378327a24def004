/*
 * Holds one place as plain data: a name, country, population figure, latitude, longitude and time
 * zone value. The name, coordinates and time zone can be changed later through setters.
 */
using System;

namespace PlanetFinder
{
	public class City
	{
		private string name;
		private string country;
		private double popMillions;
		private double latDegrees;
		private double lonDegrees;
		private double timeZone;

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public string Country
		{
			get
			{
				return country;
			}
		}
	
		public double PopMillions
		{
			get
			{
				return popMillions;
			}
		}

		public double LatDegrees
		{
			get
			{
				return latDegrees;
			}
			set
			{
				latDegrees = value;
			}
		}

		public double LonDegrees
		{
			get
			{
				return lonDegrees;
			}
			set
			{
				lonDegrees = value;
			}
		}

		public double TimeZone
		{
			get
			{
				return timeZone;
			}
			set
			{
				timeZone = value;
			}
		}

		/// <summary>
		/// Stores each argument as given, with no checks; Country and PopMillions have no setters,
		/// so they stay fixed after construction.
		/// </summary>
		public City( string name, string country, double popMillions, double latDegrees, double lonDegrees, double timeZone)
		{
			this.name	= name;
			this.country = country;
			this.popMillions = popMillions;
			this.latDegrees = latDegrees;
			this.lonDegrees = lonDegrees;
			this.timeZone = timeZone;
		}
	}
}
