using System.Collections.Generic;

namespace Rabbit.Helper.PuddingFactory
{
    /// <summary>
    /// オブジェクトを保持管理する
    /// </summary>
    /// <typeparam name="T">保持するオブジェクトの型</typeparam>
    public class ObjectCache<T> where T : class
    {
        /// <summary>
        /// 保持するオブジェクトのリスト
        /// </summary>
        public readonly Dictionary<string, T> _objects = new Dictionary<string, T>();


        /// <summary>
        /// 指定したキーで保持するオブジェクトを新規追加する
        /// </summary>
        /// <param name="key">追加対象のオブジェクトに紐づくキー</param>
        /// <param name="obj">追加対象のオブジェクト</param>
        public void Add(string key, T obj) {
            // Adding an existing key replaces the stored object rather than throwing.
            _objects[key] = obj;
        }

        /// <summary>
        /// 指定したキーで保持するオブジェクトを削除する
        /// </summary>
        /// <param name="key">オブジェクト検索の指標にするキー</param>
        public void Remove(string key) {
            // Removing a key that is not present has no effect.
            _objects.Remove(key);
        }

        /// <summary>
        /// 指定したキーで紐づいたオブジェクトを返す
        /// <para>不在の場合例外の可能性あり</para>
        /// </summary>
        /// <param name="key">オブジェクト検索の指標にするキー</param>
        /// <returns>指定したキーで紐づくオブジェクト</returns>
        public T GetObject(string key) {
            // Throws KeyNotFoundException when the key is absent, so check ContainsKey first.
            return _objects[key];
        }


        /// <summary>
        /// 指定したキーで保持するオブジェクトが存在するかどうかを返す
        /// </summary>
        /// <param name="key">オブジェクト検索の指標にするキー</param>
        /// <returns>true:キーで指定するオブジェクトが存在する, false:キーで指定するオブジェクトが存在しない</returns>
        public bool ContainsKey(string key) {
            return _objects.ContainsKey(key);
        }

    }

}// namespace Rabbit.Helper.PuddingFactory
