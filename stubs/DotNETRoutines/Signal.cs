// Stand-in: the signal routines library. FFT hands the work on to MathNet.Numerics.
using System.Numerics;
using MathNet.Numerics.IntegralTransforms;

namespace DotNETRoutines
{
    public static class Signal
    {
        /// <summary>
        /// Forward FFT of interleaved real/imaginary pairs (re0, im0, re1, im1, ...), returned in the
        /// same layout and scaled by 1/N, N being the number of complex points.
        /// </summary>
        public static double[] FFT(double[] interleavedReIm)
        {
            int n = interleavedReIm.Length / 2;
            Complex[] points = new Complex[n];
            for (int i = 0; i < n; i++)
            {
                points[i] = new Complex(interleavedReIm[2 * i], interleavedReIm[2 * i + 1]);
            }
            Fourier.Forward(points, FourierOptions.NoScaling);
            double[] result = new double[2 * n];
            for (int i = 0; i < n; i++)
            {
                result[2 * i] = points[i].Real / n;
                result[2 * i + 1] = points[i].Imaginary / n;
            }
            return result;
        }
    }
}
