using System;
using System.Collections.Generic;
using System.Linq;
using Fenvivia.Common.Logging;

namespace Fenvivia.Common.Cache
{
    /// <summary>
    /// Cache keyed by paths, held as a tree of path segments: removing a path removes everything
    /// below it too. With an item limit the value set longest ago is evicted first.
    /// </summary>
    public class TreeCache<TValue> : Cache<TValue>
    {
        private static readonly char[] Separators = { '\\', '/' };

        private readonly object _lock = new object();
        private CacheNode<TValue> _root = new CacheNode<TValue>(string.Empty, null);
        private int _size;

        [Obsolete("Use CacheFactory instead")]
        internal TreeCache(CacheConfiguration configuration, Log log = null) : base(configuration, log)
        {
        }

        public override int Size
        {
            get
            {
                lock (_lock)
                {
                    return _size;
                }
            }
        }

        public override void AddOrUpdate(string key, TValue value)
        {
            lock (_lock)
            {
                Log(() => $"[AddOrUpdate]: {key}");
                var node = _root;
                foreach (var segment in Split(key))
                {
                    if (!node.TryGetChild(segment, out var child))
                    {
                        child = new CacheNode<TValue>(segment, node);
                        node.AddChild(child);
                    }

                    node = child;
                }

                if (node.Value == null)
                {
                    _size++;
                }

                node.Value = new CacheValue<TValue>(value);
                node.AssignSequenceNumber();

                if (Configuration.MaximumItems != 0 && _size > Configuration.MaximumItems)
                {
                    var oldest = Nodes(_root).Where(n => n.Value != null).OrderBy(n => n.GetSequenceNumber()).First();
                    ClearValue(oldest);
                    LogUpdate(oldest.GetFullPath, CacheEvictionReason.EvictedItemLimit);
                }
            }
        }

        public override bool TryGetValue(string key, out TValue value)
        {
            lock (_lock)
            {
                var node = Find(key);
                if (node?.Value == null)
                {
                    value = default(TValue);
                    return false;
                }

                if (IsExpired(node.Value))
                {
                    ClearValue(node);
                    LogUpdate(() => key, CacheEvictionReason.EvictedExpiration);
                    value = default(TValue);
                    return false;
                }

                value = node.Value.Value;
                return true;
            }
        }

        /// <summary>
        /// Removes the path and every path below it.
        /// </summary>
        public override void Remove(string key)
        {
            lock (_lock)
            {
                var node = Find(key);
                if (node == null)
                {
                    return;
                }

                _size -= Nodes(node).Count(n => n.Value != null);
                if (node.Parent == null)
                {
                    _root = new CacheNode<TValue>(string.Empty, null);
                }
                else
                {
                    node.Parent.RemoveChild(node.Key);
                    Prune(node.Parent);
                }

                LogUpdate(() => key, CacheEvictionReason.RemoveCall);
            }
        }

        [Obsolete("Prefer a self-invalidating key selection.")]
        public override void Reset()
        {
            lock (_lock)
            {
                _root = new CacheNode<TValue>(string.Empty, null);
                _size = 0;
                LogUpdate(() => "Cache has been resetted", CacheEvictionReason.Reset);
            }
        }

        [Obsolete("Only used by CacheFactory")]
        public override void Cleanup()
        {
            lock (_lock)
            {
                foreach (var node in Nodes(_root).Where(n => n.Value != null && IsExpired(n.Value)).ToList())
                {
                    ClearValue(node);
                }
            }
        }

        [Obsolete("Only used by CacheFactory")]
        public override List<Dictionary<string, object>> GetItems()
        {
            lock (_lock)
            {
                return Nodes(_root).Where(n => n.Value != null).OrderBy(n => n.GetSequenceNumber())
                    .Select(n => new Dictionary<string, object> { { n.GetFullPath(), n.Value.Value } }).ToList();
            }
        }

        private static string[] Split(string key) => key.Split(Separators, StringSplitOptions.RemoveEmptyEntries);

        private CacheNode<TValue> Find(string key)
        {
            var node = _root;
            foreach (var segment in Split(key))
            {
                if (!node.TryGetChild(segment, out node))
                {
                    return null;
                }
            }

            return node;
        }

        private void ClearValue(CacheNode<TValue> node)
        {
            node.Value = null;
            _size--;
            Prune(node);
        }

        /// <summary>
        /// Drops nodes that hold neither a value nor children, from the given one upwards.
        /// </summary>
        private static void Prune(CacheNode<TValue> node)
        {
            while (node.Parent != null && node.Value == null && !node.GetChildren().Any())
            {
                node.Parent.RemoveChild(node.Key);
                node = node.Parent;
            }
        }

        private static IEnumerable<CacheNode<TValue>> Nodes(CacheNode<TValue> node)
        {
            return new[] { node }.Concat(node.GetChildren().SelectMany(Nodes));
        }
    }
}
