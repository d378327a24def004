using System;

namespace PlanetFinder
{
    /// <summary>
    /// This class just contains a few methods that deal with 3D points 
    /// and 3D vectors
    /// </summary>
    public class Cartesian
    {
        private double x;
        private double y;
        private double z;

        /// <summary>
        /// Overload the constructor to not have to set the values later
        /// </summary>
        public Cartesian()
        {
        }

        /// <summary>
        /// Overload the constructor to not have to set the values later
        /// This one is the one that takes in the x, the y, and the z values
        /// for the vector
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public Cartesian(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Call this method to inialize the Cartesian coordinates without
        /// calling the constructor
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public void init(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// This method is just for initalizing the x-unit vector
        /// </summary>
        /// <returns></returns>
        public static Cartesian xHat()
        {
            return new Cartesian(1.0, 0.0, 0.0);
        }

        /// <summary>
        /// This method is just for initalizing the y-unit vector
        /// </summary>
        /// <returns></returns>
        public static Cartesian yHat()
        {
            return new Cartesian(0.0, 1.0, 0.0);
        }

        /// <summary>
        /// This method is just for initalizing the z-unit vector
        /// </summary>
        /// <returns></returns>
        public static Cartesian zHat()
        {
            return new Cartesian(0.0, 0.0, 1.0);
        }

        /// <summary>
        /// This method is just the dot product of two vectors
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public double dotProduct(Cartesian v)
        {
            return x*v.x + y*v.y + z*v.z;
        }

        /// <summary>
        /// Computes the squared magnitude of this vector
        /// </summary>
        /// <returns></returns>
        public double squaredMagnitude()
        {
            return dotProduct(this);
        }

        /// <summary>
        /// Computes the magnitude of this vector
        /// </summary>
        /// <returns></returns>
        public double magnitude()
        {
            return Math.Sqrt(squaredMagnitude());
        }

        /// <summary>
        /// Computes the cross product of two vectors
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public Cartesian crossProduct(Cartesian v)
        {
            // Right-handed cross product: xHat crossed with yHat gives zHat.
            return new Cartesian(
                y*v.z - z*v.y,
                z*v.x - x*v.z,
                x*v.y - y*v.x);
        }

        /// <summary>
        /// Computes the sum of two vectors
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public Cartesian plus(Cartesian v)
        {
            return new Cartesian(x + v.x,
                y + v.y,
                z + v.z);
        }

        /// <summary>
        /// Computes the scalar multiplication of a vector
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public Cartesian scalarMult(double s)
        {
            return new Cartesian(x*s,
                y*s,
                z*s);
        }

        /// <summary>
        /// Returns a unit vector in the same direction (unless magnitude is
        /// undefined or 0)
        /// </summary>
        /// <returns></returns>
        public Cartesian makeUnitLength()
        {
            // A zero vector gives an infinite factor and NaN or infinite components rather than an
            // exception.
            return scalarMult(1.0/magnitude());
        }

        /// <summary>
        /// If u and v are 2d orthogonal bases for a plane in 3d space, return the angle 
        /// that this (assumed 3d) vector lies in  from u towards v
        /// </summary>
        /// <param name="u"></param>
        /// <param name="v"></param>
        /// <returns></returns>
        public double angleInPlane(Cartesian u, Cartesian v)
        {
            // Atan2 returns the angle in (-π, π], measured from u toward v; it depends on u and v
            // being orthogonal and of equal length.
            return Math.Atan2(dotProduct(v), dotProduct(u));
        }

        /// <summary>
        /// Convert from L/L coords to unit-length 3d cartesian
        /// </summary>
        /// <param name="lat"></param>
        /// <param name="lon"></param>
        /// <returns></returns>
        public static Cartesian latLongToUnitVector(double lat, double lon)
        {
            double clat = Math.Cos(lat);
            double slat = Math.Sin(lat);
            double clon = Math.Cos(lon);
            double slon = Math.Sin(lon);

            return new Cartesian(clat*clon, clat*slon, slat);
        }

        /// <summary>
        /// Compute the angle from this vector to the other
        /// odd case: if one is 0, result is zero
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public double angleBetween(Cartesian v)
        {
            // Both vectors are normalised first, so lengths do not matter; a zero vector gives
            // NaN, and rounding that pushes the dot product past ±1 also gives NaN.
            return Math.Acos(makeUnitLength().dotProduct(v.makeUnitLength()));
        }

        #region Properties

        /// <summary>
        /// Returns the x coordinate
        /// </summary>
        public double X
        {
            get { return x; }
        }

        /// <summary>
        /// Returns the y coordinate
        /// </summary>
        public double Y
        {
            get { return y; }
        }

        /// <summary>
        /// Returns the z coordinate
        /// </summary>
        public double Z
        {
            get { return z; }
        }

        #endregion
    }
}
