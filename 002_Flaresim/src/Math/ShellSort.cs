namespace Flaresim.Math
{
    /// <summary>
    /// Shell sort (Knuth's 3h+1 increments) of the first N entries of A into ascending order,
    /// carrying the entries of the companion arrays with them.
    /// </summary>
    public static class ShellSort
    {
        public static void shell2(double[] A, double[] B, int N)
        {
            shell(A, B, null, N);
        }

        public static void shell3(double[] A, double[] B, double[] C, int N)
        {
            shell(A, B, C, N);
        }

        private static void shell(double[] A, double[] B, double[] C, int N)
        {
            // inc grows 1, 4, 13, 40 and so on past N; for N = 10 it stops at 13, and the passes
            // then use 4, then 1.
            int inc = 1;
            do
            {
                inc = inc * 3 + 1;
            } while (inc <= N);
            do
            {
                inc /= 3;
                for (int i = inc; i < N; i++)
                {
                    // B, and C when given, need at least N entries. The sort is not stable, so
                    // entries with equal A can change order; N of 0 or 1 changes nothing.
                    double va = A[i];
                    double vb = B[i];
                    double vc = C != null ? C[i] : 0.0;
                    int j = i;
                    while (j >= inc && A[j - inc] > va)
                    {
                        A[j] = A[j - inc];
                        B[j] = B[j - inc];
                        if (C != null)
                            C[j] = C[j - inc];
                        j -= inc;
                    }
                    A[j] = va;
                    B[j] = vb;
                    if (C != null)
                        C[j] = vc;
                }
            } while (inc > 1);
        }
    }
}
