/*
 * Dictionary that maps each key to a set of distinct values. Add creates a key's set the first
 * time that key is used. Both removal methods drop a key once its set becomes empty, so keys added
 * through these methods never keep an empty set.
 */
namespace UniEditor{
    using System;
    using UnityEngine;
    using System.Collections.Generic;

    public class MultiValueDictionary<TKey, TValue> : Dictionary<TKey, HashSet<TValue>>{

        public void Add(TKey key, TValue value){

            var values = null as HashSet<TValue>;
            if(TryGetValue(key, out values) == false){
                values = new HashSet<TValue>();
                base.Add(key, values);
            }

            // A HashSet ignores duplicates, so adding the same key and value twice stores one
            // entry.
            values.Add(value);
        }

        public bool ContainsValue(TKey key, TValue value){

            var hasValue = false;
            var values = null as HashSet<TValue>;
            if(TryGetValue(key, out values)){
                hasValue = values.Contains(value);
            }

            return hasValue;
        }

        public void Remove(TKey key, TValue value){
            
            var values = null as HashSet<TValue>;
            if(TryGetValue(key, out values)){

                values.Remove(value);

                if(values.Count <= 0) {
                    // This resolves to the base single-argument Remove(key), not back to this
                    // overload.
                    Remove(key);
                }
            }
        }

        public void RemoveWhere(TKey key, Predicate<TValue> predicate){
            
            var values = null as HashSet<TValue>;
            if(TryGetValue(key, out values)){

                values.RemoveWhere(predicate);

                if(values.Count <= 0) {
                    Remove(key);
                }
            }
        }

        public void Merge(MultiValueDictionary<TKey, TValue> toMergeWith){

            if(toMergeWith == null){
                return;
            }

            foreach(var kvp in toMergeWith) {
                foreach(var element in kvp.Value){
                    // Going through Add gives new keys their own set, so this dictionary never
                    // shares a set object with the merged one.
                    Add(kvp.Key, element);
                }
            }
        }

        public HashSet<TValue> GetValues(TKey key, bool returnEmptySet){

            var values = null as HashSet<TValue>;
            // A missing key yields null unless returnEmptySet is true. The empty set returned then
            // is not stored, so adding to it leaves the dictionary unchanged.
            if(TryGetValue(key, out values) == false && returnEmptySet){
                values = new HashSet<TValue>();
            }

            return values;
        }

        public HashSet<TValue> GetValues(TKey key){
            // Returns null for a missing key.
            return GetValues(key, false);
        }
    }
}
