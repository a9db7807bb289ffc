/*
 * Adapts a comparison delegate to IComparer, so Compare returns exactly what the delegate returns
 * for the pair.
 */
using System;
using System.Collections.Generic;

namespace Brimetro
{
    public class LambdaComparer<T> : IComparer<T>
    {
        private readonly Func<T,T,int> func;

        public LambdaComparer(Func<T,T,int> comparerFunc) {
            func = comparerFunc;
        }

        public int Compare(T x, T y)
        {
            return func.Invoke(x,y);
        }
    }
}
