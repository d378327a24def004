using System;

namespace PlanetFinder
{
    /// <summary>
    /// Kepler orbit around the Sun built from orbital elements. Positions are in AU, in the frame
    /// of Cartesian.zHat, and getLat and getLon return angles in that frame.
    /// </summary>
    public class Planet
    {
        private String name;
        private double mass; // earth masses
        private double period; // earth days
        private double a;   // major radius AU
        private double e;   // eccentricity
        private double i;   // tilt of orbit plane, radians
        private double lan; // longitude of ascending node radians
        private double lp;  // longitude of perihelion, radians
        private double ml2000; // mean longitude at J2000, radians
        private double b;
        private double firstPerihelionAfterJ2000; // days since 1-1-2000 of first perihelion afterwards
        private double polarCoordFactor; // a*(1-e*e)
        private double c; // latitude of perihelion; 
        Cartesian u = new Cartesian(); // unit vector pointing towards perihelion from sun
        Cartesian v = new Cartesian(); // unit vector pointing towards ascending node from sun
        Cartesian w = new Cartesian(); // unit cector chosen so that wXu = v

        // From Meuller's almanac
        // B: 6535
        // V: -4.47 + 0.01486 CA + 0.002395 CA^2 - 0.0001356 CA^3 for CA < 170, +9.243 for CA >= 170
        // R: -1.51 + 0.0334 CA - 0.0002386 CA^2 + 1.083e-6 CA^3 + 1.522e-9 CA^4
        // I: 1063
        // J: -9.40 + 0.005 CA
        // S: -8.88 - 0.44 lnCA - 2.60 sin(tiltOfRings) + 1.25 sin^2(tiltOfRings)
        // U: -7.19
        // N: -6.87
        // P: -1.00
        // where CA = angle Sun-Planet-Earth in degrees

        bool mag;
        double mag1;
        double mag2;
        double mag3;
        double mag4;


        public Planet()
        {
        }

        public Planet(string name, double mass, double period, double a, double e, double i, double lan, 
                        double lp, double ml2000, bool mag, double mag1, double mag2, double mag3, double mag4)
        {
            Init(name, mass, period, a, e, i, lan, lp, ml2000, mag, mag1, mag2, mag3, mag4);
        }


        // all angle params in degrees
        public void Init(String name, double mass, double period, double a, double e, double i, double lan, 
                        double lp, double ml2000, bool mag, double mag1, double mag2, double mag3, double mag4)
        {
            this.period = period;
            this.name = name;
            this.mass = mass;
            this.a = a;
            this.e = e;
            this.i = i*Math.PI/180;
            this.lan = make0to2Pi(lan * Math.PI / 180);
            this.lp = make0to2Pi(lp * Math.PI / 180);
            this.ml2000 = make0to2Pi(ml2000 * Math.PI / 180);
            // sqrt((1-e)/(1+e)) relates the half angles of the true and eccentric anomaly. For e =
            // 0.2 it is 0.8165.
            b = Math.Sqrt((1-e)/(1+e));
            this.mag = mag;
            this.mag1 = mag1;
            this.mag2 = mag2;
            this.mag3 = mag3;
            this.mag4 = mag4;

            // now to define vectors to and from sun.
            Cartesian home = Cartesian.latLongToUnitVector(0, this.lan);
            // v is zHat tipped by angle i along home × zHat, so for i = 0 v equals zHat.
            v = Cartesian.zHat().scalarMult(Math.Cos(this.i)).plus(home.crossProduct(Cartesian.zHat()).makeUnitLength().scalarMult(Math.Sin(this.i)));

            // to get latitute of perihelion 
            // h = uX*vX*cosLat(perhelion) + uY*vY*cosLat(perhelion) + uZ*vZ*sinLat(perhelion)
            //   = cos lon * vX * cosLat + sin lon * vY * cosLat + vZ * cos(pi +- latP)
            //   = cosLat{vX * cos(lon) + vY * sin(lon)} + vZ * cos(pi +- latP)
            // => tan(latP) = {h - cosLat{vX * cos(lon) + vY * sin(lon)}}/(-vZ)

            c = Math.Atan2(v.X * Math.Cos(this.lp) + v.Y * Math.Sin(this.lp), -v.Z);
            // These two steps fold c into (-π/2, π/2] so it is a valid latitude. For example 2.0
            // becomes 2.0-π ≈ -1.14, and -2.0 becomes π-2.0 ≈ 1.14.
            if (c < Math.PI/2)
                c += Math.PI;
            if (c > Math.PI/2)
                c -= Math.PI;

            // since perihelion and ascending node both go through the sun axis, we get latitude of perihelion easily
            u = Cartesian.latLongToUnitVector(c, this.lp);
            w = u.crossProduct(v);

            // lp and ml2000 here are the degree parameters, not the radian fields, hence the
            // conversion. The elements hold at J2000, noon of 1-1-2000, half a day into the day
            // count, so a 90° gap with a period of 365.25 days gives 91.81 days.
            firstPerihelionAfterJ2000 = 0.5 + make0to2Pi((lp - ml2000) * Math.PI/180)*period/(2*Math.PI);
            // Equals a(1-e²). For a = 1 and e = 0.1 it is 0.99.
            polarCoordFactor = a*(1-e)*(1+e);
        }


        public String Name
        {
            get { return name; }
            set { name=value; }
        }

        public double Mass
        {
            get { return mass; }
        }

        public bool Mag
        {
            get { return mag; }
        }


        /// <summary>
        /// Result lies in [0, 2π], and 2π itself can remain. For example -0.5 gives 5.783, and 7.0
        /// gives 0.717.
        /// </summary>
        private double make0to2Pi(double x)
        {
            // first get rid of any multiples of 2 pi
            double mult = Math.Round(x / (2 * Math.PI), 0);
            double ans = x - mult * 2 * Math.PI;

            for (; ans < 0; ans += 2 * Math.PI) 
            { 
            } 

            for (; ans > 2 * Math.PI; ans -= 2 * Math.PI) 
            { 
            } 
            return ans;
        }

        public double getLatOfPerihelion()
        {
            return c;
        }

        public double getLonOfPerihelion()
        {
            return lp;
        }



        public double getLat(double daysSinceNewYears2000, double angularToleranceInRadians, Boolean err)
        {
            Cartesian planetPos = position(daysSinceNewYears2000, angularToleranceInRadians, err);
            if (err)
            {
                return 0;
            }
            // Latitude in radians, from the z part of the unit vector.
            return  Math.Asin(planetPos.makeUnitLength().Z);
        }

        public double getLon(double daysSinceNewYears2000, double angularToleranceInRadians, Boolean err)
        {
            Cartesian planetPos = position(daysSinceNewYears2000, angularToleranceInRadians, err);
            if (err)
            {
                return 0;
            }
            // Longitude in radians, in (-π, π].
            return Math.Atan2(planetPos.Y, planetPos.X);
        }



        public Cartesian position(double daysSinceNewYears2000, double angularToleranceInRadians, Boolean err)

        {
            // angle past perihelion
            double daysPastFirstPerihelion = daysSinceNewYears2000 - firstPerihelionAfterJ2000;

            

            // A zero period would divide by zero below. It is replaced by 1 day, and that value
            // stays for later calls.
            if (period == 0)
            {
                System.Console.WriteLine("Error!");
                period = 1.0;
            }
            // Removes whole orbits, then the two checks bring the value into [0, period]. With
            // period 100, 370 days rounds to 4 orbits, gives -30 and then 70.
            int orbits = (int)Math.Round(daysPastFirstPerihelion / period);
            daysPastFirstPerihelion -= orbits * period;
            if (daysPastFirstPerihelion > period)
            {
                daysPastFirstPerihelion -= period;
            }
            if (daysPastFirstPerihelion < 0)
            {
                daysPastFirstPerihelion += period;
            }


            // time to angle
            double anglePastPerihelion = timeSincePerihelionToAngle(daysPastFirstPerihelion, angularToleranceInRadians, ref err);

            if (err)
            {
                return new Cartesian(0, 0, 0);
            }

            // using polar coordinates (r,theta) wrt sun where theta=0 at perihelion, we are at position 
            // r = a(1-e)(1+e)/(1+e cos(theta))
            // x = r cos(theta), y = r sin(theta), z = 0
            double r = polarCoordFactor / (1 + e * Math.Cos(anglePastPerihelion));
            // Moves r·cos θ along u and r·sin θ along -w, where w = u × v.
            Cartesian planetPos = u.scalarMult(r * Math.Cos(anglePastPerihelion)).plus
                                  (w.scalarMult(-r * Math.Sin(anglePastPerihelion)));



            return planetPos;
        }


        /// <summary>
        /// Converts the angle past perihelion to time since perihelion. The angle is shifted by π,
        /// so aphelion (θ = π) gives period/2. Perihelion gives period rather than 0, which is the
        /// same point one orbit later.
        /// </summary>
        private double angleToTimeSincePerihelion(double anglePastPerihelion)
        {
            // solve Kepler's equation giving the angle of the planet around the ellipse from perhelion.
            double x = anglePastPerihelion + Math.PI; // subbing x=theta + pi => x=0
            if (x > 2 * Math.PI)
            {
                x = x - 2 * Math.PI;
            }
            double E;
            try
            {
                E = 2 * Math.Atan(Math.Tan(x / 2.0) / this.b);
            }
            catch (Exception)
            {
                E = Math.PI;
            }
            double s = Math.Sin(E);

            // has a time delay of period/2 since the angle w.r.t periapsis x goes from 0 at perihelion to 2PI at perihelion again
            double timeSincePerihelion = this.period / (4 * Math.PI) * (2 * E + 2 * this.e * s);
            // subtract the delay we added to set perihelion = 0
            double x2 = timeSincePerihelion + period / 2;
            if (x2 > period)
            {
                x2 = x2 - period;
            }
            return x2;
        }

        // use Newtons method to solve Keplers equation angleToTimeSincePerihelion
        private double timeSincePerihelionToAngle(double timeSincePerihelion, double tolerance, ref Boolean err)
        {

            int MAX_ITERS = 1000;

            double timeAtAngle;
            double dthetadt;
            Boolean done = false;
            // initial guess is circular orbit
            double anglePastPerihelion = 2 * Math.PI * timeSincePerihelion / this.period;
            int iters = 0;

            // initial tolerance
            double lastTimeError = this.period * 10;

            while (true)
            {
                timeAtAngle = angleToTimeSincePerihelion(anglePastPerihelion);
                double x = anglePastPerihelion + Math.PI;
                double y = Math.Cos(x / 2);
                double z;

                try
                {
                    z = Math.Tan(x / 2) / b;
                    double diff = 2 * Math.Atan(z);
                    // dθ/dt of the half-angle form, used as the Newton slope. When tan cannot be
                    // formed, the sin² limit below is used instead.
                    dthetadt = 4 * Math.PI * this.b * (1.0 + z * z) *
                        y * y / (this.period * (2.0 + 2 * this.e * Math.Cos(diff)));
                }
                catch (Exception)
                {
                    // use l'hopitals rule
                    dthetadt = 4 * Math.PI * Math.Sin(x / 2) * Math.Sin(x / 2) /
                            (b * this.period * (2.0 - 2 * e));
                }

                // newtons method: we want to set timeSincePerihelion - angleToTimeSincePerihelion(theta) to 0,
                // so we step the angle by the time error times the derivative of the angle wrt time.

                double timeError = timeSincePerihelion - timeAtAngle;
                double add = timeError * dthetadt;
                anglePastPerihelion = anglePastPerihelion + add;
                iters++;

                // also use an absolute time error from the polar angle to make sure we don't run too many iterations
                // and get a long delay in the program

                err = !((iters <= MAX_ITERS) && (iters <= 10 || Math.Abs(timeError) <= lastTimeError));
                if (done || err)
                {
                    return (anglePastPerihelion);
                }

                lastTimeError = Math.Abs(timeError);

                // Convergence is checked on the next pass, so one more step is always taken after
                // a step smaller than tolerance.
                done = Math.Abs(add) < tolerance;

            }
        }

        /// <summary>
        /// Gives mag1 + 5·log10(r·Δ) + mag2·CA + mag3·CA^mag4, with the phase angle CA in degrees.
        /// For example r = 1.5 and Δ = 0.5 add 5·log10(0.75) ≈ -0.62. A negative angle makes Log
        /// return NaN.
        /// </summary>
        public double magnitude(double distanceFromSunAU, double distanceFromEarthAU, double fvRadians)
        {
            // (phase angle is the angle between the dist from the planet to the sun and the earth)
            if (mag)
            {
                double fvDegrees = fvRadians * 180 / Math.PI;

                return mag1 + 5 * Math.Log(distanceFromSunAU * distanceFromEarthAU) / Math.Log(10)
                      + mag2 * fvDegrees + mag3 * Math.Exp(mag4 * Math.Log(fvDegrees));
            }
            else
            {
                // -999 marks a planet built without magnitude coefficients.
                return -999;
            }
        }


    }
}
