/*
 * Adds LINQ-style helpers in the System.Linq namespace, so any file importing it sees them. They
 * run an action per element, pick a random element, remove duplicates by key, return the first
 * element with the minimum or maximum key, find the first matching index, split into fixed-size
 * chunks and put a sequence in random order.
 */
using System.Collections.Generic;
using System;
using System.Linq;

namespace System.Linq
{
  public static class LinqExtension
  {
    /// <summary>
    /// 要素を反復処理し、指定のアクションを実行する
    /// </summary>
    public static void Foreach<T> ( this IEnumerable<T> enumerable, Action<T> action )
    {
      foreach ( var target in enumerable )
      {
        action(target);
      }
    }
    /// <summary>
    /// 要素からランダムに何か１つ選んで返す
    /// </summary>
    public static T Random<T>( this IEnumerable<T> enumerable )
    {
      // Count and ElementAt each enumerate the sequence; when it is empty, index is 0 and
      // ElementAt throws ArgumentOutOfRangeException.
      var index = UnityEngine.Random.Range(0, enumerable.Count());
      return enumerable.ElementAt(index);
    }

    /// <summary>
    /// 重複をセレクタで指定したもので除去する
    /// </summary>
    public static IEnumerable<T> Distinct<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> selector)
    {
      // Elements with equal keys count as duplicates, and Distinct keeps the first occurrence.
      return enumerable.Distinct(new Selector<T, TKey>(selector));
    }

    private sealed class Selector<T, TKey> : IEqualityComparer<T>
    {
      private Func<T, TKey> _selector;

      public Selector( Func<T, TKey> selector )
      {
        _selector = selector;
      }
      public bool Equals(T x, T y)
      {
        return _selector(x).Equals( _selector(y) );
      }

      public int GetHashCode(T obj)
      {
        return _selector(obj).GetHashCode();
      }
    }
   
    /// <summary>
    /// 最小値を持つ要素を探す。
    /// 最小値が複数ある場合は先頭のものを１つだけ返す。
    /// </summary>
    public static TSource FindMin<TSource, TResult>
      (this IEnumerable<TSource> enumerable, Func<TSource, TResult> selector)
    {
      // Min is evaluated again for each element tested; keys 3, 1, 1 return the second element.
      return enumerable.First(e => selector(e).Equals(enumerable.Min(selector)));
    }

    /// <summary>
    ///  最大値を持つ要素を探す。
    ///  最大値が複数ある場合は先頭のものを１つだけ返す。
    /// </summary>
    public static TSource FindMax<TSource, TResult>
      (this IEnumerable<TSource> enumerable, Func<TSource, TResult> selector)
    {
      return enumerable.First(e => selector(e).Equals(enumerable.Max(selector)));
    }

    /// <summary>
    /// 条件が一致する要素のインデックスを返す
    /// </summary>
    public static Int32 FindMaxIndex<TSource>
      (this IEnumerable<TSource> enumerable, Predicate<TSource> selector)
    {
      // Zero-based index of the first match, or -1; predicate x > 2 over 1, 3, 5 gives 1.
      var index = 0;
      foreach (var e in enumerable)
      {
        if (selector(e)) return index;
        index += 1;
      }
      return -1;
    }

    /// <summary>
    /// 指定した要素の数ごとにシーケンスを分割する。
    /// </summary>
    public static IEnumerable<IEnumerable<T>> Chunk<T>
      (this IEnumerable<T> enumerable, Int32 chunkSize)
    {
      if (chunkSize <= 0)
        throw new ArgumentException(
          "Chunk size must be greater than 0." + chunkSize);

      // Each chunk is a lazy Take over the remaining Skip chain; 5 elements with size 2 give
      // chunks of 2, 2 and 1.
      while (enumerable.Any()) {
        yield return enumerable.Take(chunkSize);
        enumerable = enumerable.Skip(chunkSize);
      }
    }

    /// <summary>
    /// シーケンスをシャッフルする。
    /// シャッフル後の順番が偏っていることがあるので念のため２回以上行うこと。
    /// </summary>
    public static IEnumerable<T> Shuffle<T>(this IEnumerable<T> enumerable)
    {
      // Sorts by a new Guid per element; OrderBy is deferred, so each enumeration of the result
      // gives a new order.
      return enumerable.OrderBy(e => Guid.NewGuid());
    }
  }
}
