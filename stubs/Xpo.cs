// Stand-in for DevExpress XPO, written for this program (not DevExpress code). Public surface: sessions, units of
// work (nested too), persistent base classes, XPCollection<T>, XPQuery<T>, attributes. Storage lives in XpoStore.cs:
// one XML file per database.
using System; using System.ComponentModel; using System.Collections; using System.Collections.Generic; using System.Linq;
using System.Linq.Expressions; using System.Reflection;
using DevExpress.Data.Filtering; using DevExpress.Xpo.DB; using DevExpress.Xpo.DB.Exceptions;
namespace DevExpress.Xpo {
 /// <summary>
 /// This stub's IDataLayer declares no members, whereas XPO's IDataLayer carries the data-access
 /// members of a layer. Only the XML-file layer returned by XpoDefault.GetDataLayer can be used
 /// here.
 /// </summary>
 public interface IDataLayer : IDisposable {}

 /// <summary>Identity map over one data layer. A plain Session writes on Save/Delete; a UnitOfWork collects changes
 /// until CommitChanges; a NestedUnitOfWork works on copies of its parent's objects and commits into the parent.</summary>
 public class Session : Component {
  [ThreadStatic] internal static Session loadingSession;   // set while the store materializes an object
  static Session defaultSession;
  public static Session DefaultSession => defaultSession ?? (defaultSession = new Session());
  readonly XmlDataLayer layer; readonly IDisposable[] disposeOnDisconnect;
  internal readonly Session parent;
  internal readonly Dictionary<string, XPBaseObject> map = new Dictionary<string, XPBaseObject>();
  internal readonly List<XPBaseObject> created = new List<XPBaseObject>();
  internal readonly HashSet<XPBaseObject> modified = new HashSet<XPBaseObject>(RefEq.Instance);
  internal readonly HashSet<XPBaseObject> deleted = new HashSet<XPBaseObject>(RefEq.Instance);
  readonly Dictionary<XPBaseObject, XPBaseObject> copies = new Dictionary<XPBaseObject, XPBaseObject>(RefEq.Instance); // parent object -> nested copy
  readonly List<WeakReference> collections = new List<WeakReference>();
  long version;

  public Session() {}
  public Session(IDataLayer layer, params IDisposable[] disposeOnDisconnect) {
   // Any layer other than the one from XpoDefault.GetDataLayer is rejected here with
   // ArgumentException, while XPO's Session accepts any IDataLayer implementation.
   if (layer != null && !(layer is XmlDataLayer)) throw new ArgumentException("Unsupported data layer.", nameof(layer));
   this.layer = (XmlDataLayer)layer; this.disposeOnDisconnect = disposeOnDisconnect;
  }
  internal Session(Session parent) { this.parent = parent; }
  public IDataLayer DataLayer => parent != null ? parent.DataLayer : Layer;
  internal XmlDataLayer Layer => parent != null ? parent.Layer : layer ?? XpoDefault.current;
  internal virtual bool InTransaction => false;
  internal long Stamp => version + (parent?.Stamp ?? 0) + (parent == null ? Layer?.Generation ?? 0 : 0);

  public T GetObjectByKey<T>(object key) => (T)(object)GetObjectByKey(typeof(T), key);
  public object GetObjectByKey(Type classType, object key) {
   var ci = XPClassInfo.Get(classType); string ks = ci.FormatKey(key); if (ks == null) return null;
   XPBaseObject o = null;
   if (parent != null) { var p = parent.GetObjectByKey(classType, key) as XPBaseObject; if (p != null) o = CopyFromParent(p); }
   else if (Layer != null) { var rec = Layer.Read().Find(classType, ks); if (rec != null) o = Materialize(rec); }
   if (o == null) o = created.FirstOrDefault(c => classType.IsInstanceOfType(c) && !c.isDeleted && XPClassInfo.Get(c.GetType()).KeyOf(c) == ks);
   if (o == null || !classType.IsInstanceOfType(o) || (o.isDeleted && !deleted.Contains(o))) return null;
   return o;
  }
  public void Save(object theObject) => Save(new[] { theObject });
  public void Save(ICollection objects) {
   if (InTransaction) return;   // a unit of work writes on CommitChanges
   CommitToStore(objects.Cast<object>().OfType<XPBaseObject>().Where(o => o.Session == this).ToList());
  }
  public void Delete(object theObject) { if (theObject is XPBaseObject o) DeleteObject(o); }
  public void Delete(ICollection objects) { foreach (var o in objects.Cast<object>().OfType<XPBaseObject>().ToArray()) DeleteObject(o); }
  public void PurgeDeletedObjects() {
   if (parent != null) { parent.PurgeDeletedObjects(); return; }
   if (RequireLayer().Read().Records.Any(r => r.Deleted)) Layer.Write(s => s.RemoveWhere(r => r.Deleted));
   foreach (var e in map.Where(e => e.Value.isDeleted && !deleted.Contains(e.Value)).ToList()) map.Remove(e.Key);
  }
  public NestedUnitOfWork BeginNestedUnitOfWork() => new NestedUnitOfWork(this);
  public XPQuery<T> Query<T>() => new XPQuery<T>(() => GetObjects(typeof(T), null, false, false).Cast<T>());
  public XPQuery<T> QueryInTransaction<T>() => new XPQuery<T>(() => GetObjects(typeof(T), null, false, true).Cast<T>());

  protected override void Dispose(bool disposing) {
   if (disposing) {   // uncommitted work is dropped
    created.Clear(); modified.Clear(); deleted.Clear();
    if (disposeOnDisconnect != null) foreach (var d in disposeOnDisconnect) d?.Dispose();
   }
   base.Dispose(disposing);
  }

  XmlDataLayer RequireLayer() => Layer ?? throw new InvalidOperationException("The session is not connected to a data layer (XpoDefault.GetDataLayer was not called).");
  static string MapKey(XPClassInfo ci, string key) => ci.Root.FullName + "\n" + key;

  // ---- object lifecycle, called by XPBaseObject ----
  internal void RegisterNew(XPBaseObject o) { created.Add(o); o.fresh = true; version++; }
  internal void MarkModified(XPBaseObject o) { if (!o.fresh) modified.Add(o); version++; }
  internal void DeleteObject(XPBaseObject o) {
   if (o.Session != this || o.isDeleted) return;
   o.isDeleted = true; version++;
   foreach (var c in Collections()) c.ObjectDeleted(o);
   if (o.fresh) { o.fresh = false; created.RemoveAll(x => ReferenceEquals(x, o)); return; }   // never stored: simply forgotten
   deleted.Add(o);
   if (!InTransaction) CommitToStore(new List<XPBaseObject>());
  }
  internal void ReloadObject(XPBaseObject o) {
   if (parent != null) { if (o.parentObject != null) CopyValues(o.parentObject, o, false); }
   else if (o.key != null && Layer != null) {
    var rec = Layer.Read().Find(o.GetType(), o.key);
    if (rec != null) Fill(o, rec, XPClassInfo.Get(o.GetType())); else o.isDeleted = true;
   }
   modified.Remove(o); deleted.Remove(o); version++;
  }
  internal void Register(IXPCollectionSink c) { if (collections.Count > 100) collections.RemoveAll(w => !w.IsAlive); collections.Add(new WeakReference(c)); }
  internal void Unregister(IXPCollectionSink c) => collections.RemoveAll(w => !w.IsAlive || w.Target == c);
  IEnumerable<IXPCollectionSink> Collections() { collections.RemoveAll(w => !w.IsAlive); return collections.Select(w => w.Target).OfType<IXPCollectionSink>().ToList(); }

  // ---- reading ----
  /// <summary>Objects of <paramref name="type"/> visible to this session; inTransaction adds the session's new objects.</summary>
  internal List<XPBaseObject> GetObjects(Type type, CriteriaOperator criteria, bool selectDeleted, bool inTransaction) {
   var result = new List<XPBaseObject>(); var seen = new HashSet<XPBaseObject>(RefEq.Instance);
   if (parent != null) {
    foreach (var p in parent.GetObjects(type, null, selectDeleted, true)) { var n = CopyFromParent(p); if (seen.Add(n)) result.Add(n); }
   } else if (Layer != null) {
    foreach (var rec in Layer.Read().Records) {
     var t = XPClassInfo.Resolve(rec.Class); if (t == null || !type.IsAssignableFrom(t)) continue;
     if (rec.Deleted && !selectDeleted) { if (map.TryGetValue(MapKey(XPClassInfo.Get(t), rec.Key), out var old) && CanRefresh(old)) Fill(old, rec, XPClassInfo.Get(t)); continue; }
     var o = Materialize(rec); if (seen.Add(o)) result.Add(o);
    }
   }
   if (inTransaction) foreach (var o in created) if (type.IsInstanceOfType(o) && seen.Add(o)) result.Add(o);
   if (!selectDeleted) result.RemoveAll(o => o.isDeleted);
   if (criteria != null) result.RemoveAll(o => !XpoCriteria.Fit(o, criteria));
   return result;
  }
  bool CanRefresh(XPBaseObject o) => !InTransaction || !(modified.Contains(o) || deleted.Contains(o));
  XPBaseObject Materialize(XpoRecord rec) {
   var ci = XPClassInfo.Get(XPClassInfo.Resolve(rec.Class));
   if (map.TryGetValue(MapKey(ci, rec.Key), out var o)) { if (!ReferenceEquals(o.loadedRecord, rec) && CanRefresh(o)) Fill(o, rec, ci); return o; }
   o = Construct(ci.Type); o.key = rec.Key;
   if (ci.Key == null) int.TryParse(rec.Key, out o.oid);
   map[MapKey(ci, rec.Key)] = o;
   Fill(o, rec, ci);
   return o;
  }
  internal XPBaseObject Construct(Type t) {
   loadingSession = this;
   try {
    var ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(Session) }, null);
    return (XPBaseObject)(ctor != null ? ctor.Invoke(new object[] { this }) : Activator.CreateInstance(t, true));
   } finally { loadingSession = null; }
  }
  void Fill(XPBaseObject o, XpoRecord rec, XPClassInfo ci) {
   o.loading = true;
   try {
    foreach (var m in ci.Members) {
     rec.Values.TryGetValue(m.Name, out var s);
     object v = m.IsRef ? (s == null ? null : GetObjectByKeyIncludingDeleted(m.Prop.PropertyType, s)) : XpoValues.Parse(s, m.Prop.PropertyType);
     m.Prop.SetValue(o, v, null);
    }
   } finally { o.loading = false; }
   o.isDeleted = rec.Deleted; o.loadedRecord = rec; modified.Remove(o); version++;
  }
  XPBaseObject GetObjectByKeyIncludingDeleted(Type t, string key) {
   var ci = XPClassInfo.Get(t);
   if (map.TryGetValue(MapKey(ci, key), out var o) && t.IsInstanceOfType(o)) return o;
   var rec = Layer.Read().Find(t, key);
   return rec == null ? null : Materialize(rec);
  }

  // ---- nested unit of work: copies of the parent's objects ----
  XPBaseObject CopyFromParent(XPBaseObject p) {
   if (copies.TryGetValue(p, out var n)) return n;
   n = Construct(p.GetType()); n.parentObject = p; n.key = p.key; n.oid = p.oid; copies[p] = n;
   if (p.key != null) map[MapKey(XPClassInfo.Get(p.GetType()), p.key)] = n;
   CopyValues(p, n, false);
   return n;
  }
  /// <summary>Copies persistent values between a parent object and its nested copy; toParent maps references upwards.</summary>
  void CopyValues(XPBaseObject from, XPBaseObject to, bool toParent) {
   var ci = XPClassInfo.Get(from.GetType());
   if (!toParent) to.loading = true;
   try {
    foreach (var m in ci.Members) {
     var v = m.Prop.GetValue(from, null);
     if (m.IsRef && v is XPBaseObject r) v = toParent ? (r.Session == this ? r.parentObject : r) : CopyFromParent(r);
     m.Prop.SetValue(to, v, null);
    }
   } finally { to.loading = false; }
   if (!toParent) to.isDeleted = from.isDeleted;
  }
  internal void CommitToParent() {
   var saves = RunSaving(null);
   foreach (var n in saves.Where(n => n.parentObject == null)) {
    var p = parent.Construct(n.GetType()); parent.RegisterNew(p); n.parentObject = p; copies[p] = n;
   }
   foreach (var n in saves) CopyValues(n, n.parentObject, true);
   foreach (var n in deleted) n.parentObject?.Delete();
   foreach (var n in saves) { n.key = XPClassInfo.Get(n.GetType()).KeyOf(n); if (n.key != null) map[MapKey(XPClassInfo.Get(n.GetType()), n.key)] = n; }
   foreach (var n in created) n.fresh = false;
   created.Clear(); modified.Clear(); deleted.Clear(); version++;
  }

  // ---- writing ----
  /// <summary>Calls OnSaving on the objects to save (the session's new and modified ones when subset is null).</summary>
  List<XPBaseObject> RunSaving(List<XPBaseObject> subset) {
   var saves = new List<XPBaseObject>(); var seen = new HashSet<XPBaseObject>(RefEq.Instance);
   if (subset != null) foreach (var o in subset.ToList()) AddWithNewReferences(o, subset, seen);
   seen.Clear();
   for (;;) {
    var batch = (subset ?? created.Concat(modified)).Where(o => !o.isDeleted && seen.Add(o)).ToList();
    if (batch.Count == 0) return saves;
    foreach (var o in batch) o.RaiseSaving();
    saves.AddRange(batch);
    if (subset != null) return saves;
   }
  }
  void AddWithNewReferences(XPBaseObject o, List<XPBaseObject> list, HashSet<XPBaseObject> seen) {
   if (!seen.Add(o)) return;
   if (!list.Contains(o, RefEq.Instance)) list.Add(o);
   foreach (var m in XPClassInfo.Get(o.GetType()).Members)
    if (m.IsRef && m.Prop.GetValue(o, null) is XPBaseObject r && r.Session == this && r.fresh) AddWithNewReferences(r, list, seen);
  }
  internal void CommitToStore(List<XPBaseObject> subset) {
   var saves = RunSaving(subset);
   var dels = deleted.ToList();
   if (saves.Count == 0 && dels.Count == 0) return;
   var written = new Dictionary<XPBaseObject, XpoRecord>(RefEq.Instance);
   RequireLayer().Write(snap => {
    var next = new Dictionary<Type, long>();
    foreach (var o in saves) AssignKey(o, snap, next);
    foreach (var o in saves) written[o] = snap.Put(Build(o, false));
    foreach (var o in dels) {
     var ci = XPClassInfo.Get(o.GetType());
     if (ci.SoftDelete) written[o] = snap.Put(Build(o, true)); else snap.Remove(o.GetType().FullName, o.key);
    }
   });
   foreach (var e in written) {
    var o = e.Key; o.loadedRecord = e.Value; o.fresh = false; modified.Remove(o);
    map[MapKey(XPClassInfo.Get(o.GetType()), o.key)] = o;
   }
   created.RemoveAll(x => written.ContainsKey(x));
   foreach (var o in dels) { deleted.Remove(o); modified.Remove(o); if (!XPClassInfo.Get(o.GetType()).SoftDelete) map.Remove(MapKey(XPClassInfo.Get(o.GetType()), o.key)); }
   version++;
  }
  void AssignKey(XPBaseObject o, XpoSnapshot snap, Dictionary<Type, long> next) {
   var ci = XPClassInfo.Get(o.GetType());
   if (ci.NeedsGeneratedKey(o)) {
    if (ci.KeyType == typeof(string) || ci.KeyType == typeof(Guid)) ci.SetKey(o, Guid.NewGuid());
    else {
     if (!next.TryGetValue(ci.Root, out var n)) {
      n = 0;
      foreach (var r in snap.Records) { var t = XPClassInfo.Resolve(r.Class); if (t != null && ci.Root.IsAssignableFrom(t) && long.TryParse(r.Key, out var k) && k > n) n = k; }
      foreach (var e in map.Values) if (ci.Root.IsInstanceOfType(e) && long.TryParse(e.key, out var k) && k > n) n = k;
     }
     next[ci.Root] = ++n; ci.SetKey(o, n);
    }
   }
   o.key = ci.KeyOf(o) ?? throw new InvalidOperationException($"{o.GetType().Name} cannot be saved: its key property '{ci.Key?.Name}' is not set.");
  }
  XpoRecord Build(XPBaseObject o, bool isDeleted) {
   var ci = XPClassInfo.Get(o.GetType());
   var rec = new XpoRecord { Class = o.GetType().FullName, Key = o.key, Deleted = isDeleted,
    Values = o.loadedRecord != null ? new Dictionary<string, string>(o.loadedRecord.Values) : new Dictionary<string, string>() };
   foreach (var m in ci.Members) {
    var v = m.Prop.GetValue(o, null);
    string s = m.IsRef ? (v is XPBaseObject r ? r.key ?? XPClassInfo.Get(r.GetType()).KeyOf(r) : null) : XpoValues.Format(v);
    if (s == null) rec.Values.Remove(m.Name); else rec.Values[m.Name] = s;
   }
   return rec;
  }
 }

 public class UnitOfWork : Session {
  public UnitOfWork() {}
  public UnitOfWork(IDataLayer layer, params IDisposable[] disposeOnDisconnect) : base(layer, disposeOnDisconnect) {}
  internal UnitOfWork(Session parent) : base(parent) {}
  internal override bool InTransaction => true;
  /// <summary>Writes all changes to the file, or (nested) into the parent session's objects.</summary>
  public void CommitChanges() { if (parent != null) CommitToParent(); else CommitToStore(null); }
 }
 public class NestedUnitOfWork : UnitOfWork { internal NestedUnitOfWork(Session parent) : base(parent) {} }

 /// <summary>IQueryable over the session's objects, evaluated in memory on each enumeration.</summary>
 public class XPQuery<T> : IQueryable<T> {
  readonly IQueryable<T> inner;
  /// <summary>
  /// Nothing is translated into a database query here. Each enumeration loads every visible object
  /// of T, and LINQ to Objects filters it in memory. XPO's XPQuery, by contrast, turns the
  /// expression into a query run by the database.
  /// </summary>
  internal XPQuery(Func<IEnumerable<T>> source) { inner = new EnumerableQuery<T>(new Deferred(source)); }
  public Type ElementType => typeof(T); public Expression Expression => inner.Expression; public IQueryProvider Provider => inner.Provider;
  public IEnumerator<T> GetEnumerator() => inner.GetEnumerator(); IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  sealed class Deferred : IEnumerable<T> {
   readonly Func<IEnumerable<T>> source; public Deferred(Func<IEnumerable<T>> source) { this.source = source; }
   public IEnumerator<T> GetEnumerator() => source().GetEnumerator(); IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }
 }

 public class XPBaseObject : INotifyPropertyChanged {
  Session session;
  internal bool loading, isDeleted, fresh; internal string key; internal int oid;   // fresh: new, not yet saved by its session
  internal XpoRecord loadedRecord; internal XPBaseObject parentObject;
  Dictionary<string, object> delayed, collections;
  public XPBaseObject() : this(null) {}
  public XPBaseObject(Session session) {
   var loader = Session.loadingSession;
   if (loader != null) { Session.loadingSession = null; this.session = loader; return; }   // loaded object: no AfterConstruction
   this.session = session ?? Session.DefaultSession;
   this.session.RegisterNew(this);
   AfterConstruction();
  }
  public event PropertyChangedEventHandler PropertyChanged;
  public Session Session => session;
  public bool IsDeleted => isDeleted;
  public virtual void AfterConstruction() {}
  protected virtual void OnSaving() {}
  internal void RaiseSaving() => OnSaving();
  protected virtual void OnChanged(string propertyName, object oldValue, object newValue) => OnChanged(propertyName);
  protected void OnChanged(string propertyName) { if (!loading) PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
  protected bool SetPropertyValue<T>(string propertyName, ref T propertyValueHolder, T newValue) {
   if (EqualityComparer<T>.Default.Equals(propertyValueHolder, newValue)) return false;
   var old = propertyValueHolder; propertyValueHolder = newValue;
   if (!loading) { session.MarkModified(this); OnChanged(propertyName, old, newValue); }
   return true;
  }
  /// <summary>
  /// Delayed values are only held in a dictionary on the object in this stub. XPO instead fetches a
  /// delayed property's value from the database the first time it is read.
  /// </summary>
  protected T GetDelayedPropertyValue<T>(string propertyName) => delayed != null && delayed.TryGetValue(propertyName, out var v) && v is T t ? t : default(T);
  protected bool SetDelayedPropertyValue<T>(string propertyName, T value) {
   var old = GetDelayedPropertyValue<T>(propertyName);
   if (EqualityComparer<T>.Default.Equals(old, value)) return false;
   (delayed ?? (delayed = new Dictionary<string, object>()))[propertyName] = value;
   if (!loading) { session.MarkModified(this); OnChanged(propertyName, old, value); }
   return true;
  }
  /// <summary>The "many" side of an [Association]: objects of T whose reference property with the same association name points here.</summary>
  protected XPCollection<T> GetCollection<T>(string propertyName) where T : class {
   if (collections == null) collections = new Dictionary<string, object>();
   if (collections.TryGetValue(propertyName, out var c)) return (XPCollection<T>)c;
   var own = GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
   var name = (own == null ? null : Attribute.GetCustomAttribute(own, typeof(AssociationAttribute), true) as AssociationAttribute)?.Name;
   var back = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(p => typeof(XPBaseObject).IsAssignableFrom(p.PropertyType)
     && p.PropertyType.IsAssignableFrom(GetType()) && (name == null || (Attribute.GetCustomAttribute(p, typeof(AssociationAttribute), true) as AssociationAttribute)?.Name == name));
   if (back == null) return null;   // the class on the other side has no matching reference property
   var result = new XPCollection<T>(session, this, back);
   collections[propertyName] = result;
   return result;
  }
  public void Save() => session.Save(this);
  public void Delete() => session.DeleteObject(this);
  /// <summary>Re-reads the stored values (the parent's values for a nested copy), dropping unsaved changes.</summary>
  public void Reload() => session.ReloadObject(this);
 }
 public class XPCustomObject : XPBaseObject { public XPCustomObject() {} public XPCustomObject(Session session) : base(session) {} }
 public class XPLiteObject : XPBaseObject { public XPLiteObject() {} public XPLiteObject(Session session) : base(session) {} }

 internal interface IXPCollectionSink { void ObjectDeleted(XPBaseObject o); }

 /// <summary>Lazily loaded, bindable list of the session's persistent objects of T (not deleted unless SelectDeleted).</summary>
 public class XPCollection<T> : Component, IList, IEnumerable<T>, IBindingList, ITypedList, IXPCollectionSink where T : class {
  readonly Session session; readonly CriteriaOperator criteria;
  readonly XPBaseObject owner; readonly PropertyInfo ownerReference; long stamp;   // association collection
  bool selectDeleted; List<T> items;
  public XPCollection() : this(Session.DefaultSession) {}
  public XPCollection(Session session) : this(session, null) {}
  /// <summary>
  /// The sort properties are ignored, so items keep the order in which the session returns them.
  /// XPO's XPCollection orders its items by these properties.
  /// </summary>
  public XPCollection(Session session, CriteriaOperator theCriteria, params SortProperty[] sortProperties) {
   this.session = session ?? Session.DefaultSession; criteria = theCriteria; this.session.Register(this);
  }
  internal XPCollection(Session session, XPBaseObject owner, PropertyInfo ownerReference) : this(session) { this.owner = owner; this.ownerReference = ownerReference; }
  public Session Session => session;
  public bool SelectDeleted { get => selectDeleted; set { if (selectDeleted == value) return; selectDeleted = value; if (items != null) Reload(); } }
  /// <summary>Reads the objects again (from the file for a root session); objects added by hand but not saved drop out.</summary>
  public virtual void Reload() { Load(); Changed(ListChangedType.Reset, -1); }
  List<T> Items { get { if (items == null || (owner != null && stamp != session.Stamp)) Load(); return items; } }
  void Load() {
   var found = session.GetObjects(typeof(T), criteria, selectDeleted, owner != null);
   if (owner != null) found.RemoveAll(o => !ReferenceEquals(ownerReference.GetValue(o, null), owner));
   if (items != null) Hook(items, false);
   items = found.Cast<T>().ToList(); Hook(items, true); stamp = session.Stamp;
  }
  void Hook(List<T> list, bool on) { foreach (var o in list.OfType<INotifyPropertyChanged>()) { o.PropertyChanged -= ItemChanged; if (on) o.PropertyChanged += ItemChanged; } }
  void ItemChanged(object sender, PropertyChangedEventArgs e) { int i = IndexOf(sender); if (i >= 0) Changed(ListChangedType.ItemChanged, i); }
  void Changed(ListChangedType type, int index) => ListChanged?.Invoke(this, new ListChangedEventArgs(type, index));
  void IXPCollectionSink.ObjectDeleted(XPBaseObject o) {
   if (items == null || selectDeleted) return;
   int i = IndexOf(o); if (i < 0) return;
   items.RemoveAt(i); if (o is INotifyPropertyChanged n) n.PropertyChanged -= ItemChanged; Changed(ListChangedType.ItemDeleted, i);
  }
  int IndexOf(object o) => Items.FindIndex(x => ReferenceEquals(x, o));
  protected override void Dispose(bool disposing) { if (disposing) { session.Unregister(this); if (items != null) Hook(items, false); } base.Dispose(disposing); }

  public int Count => Items.Count;
  public T this[int index] => Items[index];
  public int Add(object o) {
   int i = IndexOf(o); if (i >= 0) return i;
   Items.Add((T)o); if (o is INotifyPropertyChanged n) n.PropertyChanged += ItemChanged;
   if (owner != null) ownerReference.SetValue(o, owner, null);
   stamp = session.Stamp; i = items.Count - 1; Changed(ListChangedType.ItemAdded, i); return i;
  }
  protected virtual object CreateAddNewInstance() => Activator.CreateInstance(typeof(T), session);
  public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)Items.ToArray()).GetEnumerator();
  IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  object IList.this[int i] { get => Items[i]; set => throw new NotSupportedException(); }
  bool IList.IsReadOnly => false; bool IList.IsFixedSize => false;
  void IList.Clear() { Hook(Items, false); items.Clear(); Changed(ListChangedType.Reset, -1); }
  bool IList.Contains(object v) => IndexOf(v) >= 0; int IList.IndexOf(object v) => IndexOf(v);
  void IList.Insert(int i, object v) => Add(v);
  void IList.Remove(object v) { int i = IndexOf(v); if (i >= 0) ((IList)this).RemoveAt(i); }
  void IList.RemoveAt(int i) {   // removes from the list only (the object is not deleted); an association link is cleared
   var o = Items[i]; if (o is INotifyPropertyChanged n) n.PropertyChanged -= ItemChanged; items.RemoveAt(i);
   if (owner != null) ownerReference.SetValue(o, null, null);
   stamp = session.Stamp; Changed(ListChangedType.ItemDeleted, i);
  }
  void ICollection.CopyTo(Array a, int i) => ((ICollection)Items).CopyTo(a, i);
  object ICollection.SyncRoot => this; bool ICollection.IsSynchronized => false;
  bool IBindingList.AllowNew => true; bool IBindingList.AllowEdit => true; bool IBindingList.AllowRemove => true;
  /// <summary>
  /// Sorting is reported as unsupported, and ApplySort and RemoveSort below do nothing. XPO's
  /// XPCollection can be sorted through IBindingList.
  /// </summary>
  bool IBindingList.SupportsChangeNotification => true; bool IBindingList.SupportsSearching => true; bool IBindingList.SupportsSorting => false;
  bool IBindingList.IsSorted => false; PropertyDescriptor IBindingList.SortProperty => null; ListSortDirection IBindingList.SortDirection => ListSortDirection.Ascending;
  public event ListChangedEventHandler ListChanged;
  object IBindingList.AddNew() { var o = CreateAddNewInstance(); Add(o); return o; }
  void IBindingList.AddIndex(PropertyDescriptor p) {} void IBindingList.RemoveIndex(PropertyDescriptor p) {}
  void IBindingList.ApplySort(PropertyDescriptor p, ListSortDirection d) {} void IBindingList.RemoveSort() {}
  int IBindingList.Find(PropertyDescriptor p, object k) => Items.FindIndex(x => Equals(p.GetValue(x), k));
  string ITypedList.GetListName(PropertyDescriptor[] a) => typeof(T).Name;
  PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] a) {
   if (a == null || a.Length == 0) return TypeDescriptor.GetProperties(typeof(T));
   var t = a[a.Length - 1].PropertyType;
   var e = t.GetInterfaces().Concat(new[] { t }).FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
   return TypeDescriptor.GetProperties(e != null ? e.GetGenericArguments()[0] : t);
  }
 }
 /// <summary>
 /// This SortProperty holds no property name or sort direction, unlike XPO's SortProperty.
 /// </summary>
 public class SortProperty { }
 /// <summary>
 /// This XpoDefault lacks the settable DataLayer and ConnectionString properties of XPO's
 /// XpoDefault. The fallback layer for sessions comes only from earlier GetDataLayer calls.
 /// </summary>
 public class XpoDefault {
  static readonly List<XmlDataLayer> open = new List<XmlDataLayer>();
  /// <summary>The data layer of sessions created without one: the most recently opened layer not yet disposed.</summary>
  internal static XmlDataLayer current { get { lock (open) return open.LastOrDefault(); } }
  internal static void Closed(XmlDataLayer layer) { lock (open) open.Remove(layer); }
  /// <summary>Opens the XML database named by the connection string (see AccessConnectionProvider.GetConnectionString).
  /// DatabaseAndSchema creates a missing file; otherwise a missing, unreadable or corrupt file raises UnableToOpenDatabaseException.</summary>
  public static IDataLayer GetDataLayer(string connectionString, AutoCreateOption defaultAutoCreateOption) {
   var layer = XmlDataLayer.Open(connectionString, defaultAutoCreateOption == AutoCreateOption.DatabaseAndSchema);
   lock (open) open.Add(layer);
   return layer;
  }
 }
 [AttributeUsage(AttributeTargets.Property|AttributeTargets.Field)] public class KeyAttribute : Attribute { public KeyAttribute() {} public KeyAttribute(bool autoGenerate) { AutoGenerate = autoGenerate; } public bool AutoGenerate { get; set; } }
 /// <summary>
 /// The size argument is discarded and never consulted, so strings of any length are stored. XPO
 /// uses this attribute to set the column size.
 /// </summary>
 [AttributeUsage(AttributeTargets.Property|AttributeTargets.Field)] public class SizeAttribute : Attribute { public const int Unlimited = -1; public SizeAttribute(int size) {} }
 [AttributeUsage(AttributeTargets.Property|AttributeTargets.Field|AttributeTargets.Class)] public class NonPersistentAttribute : Attribute {}
 [AttributeUsage(AttributeTargets.Property|AttributeTargets.Field|AttributeTargets.Class)] public class PersistentAttribute : Attribute { public PersistentAttribute() {} public PersistentAttribute(string mapTo) { MapTo = mapTo; } public string MapTo { get; } }
 [AttributeUsage(AttributeTargets.Property|AttributeTargets.Field)] public class AssociationAttribute : Attribute { public AssociationAttribute() {} public AssociationAttribute(string name) { Name = name; } public string Name { get; } }
 [AttributeUsage(AttributeTargets.Property|AttributeTargets.Field)] public class DelayedAttribute : Attribute { public DelayedAttribute() {} }
}
namespace DevExpress.Xpo.DB {
 public enum AutoCreateOption { DatabaseAndSchema, SchemaOnly, None, SchemaAlreadyExists }
 public class AccessConnectionProvider {
  /// <summary>Connection string that carries the database file path (the file is this stand-in's XML format).</summary>
  public static string GetConnectionString(string database) =>
   new System.Data.Common.DbConnectionStringBuilder { ["XpoProvider"] = "XmlFile", ["Data Source"] = database }.ConnectionString;
 }
}
namespace DevExpress.Xpo.DB.Exceptions {
 public class UnableToOpenDatabaseException : Exception {
  public UnableToOpenDatabaseException() {}
  public UnableToOpenDatabaseException(string connectionString, Exception innerException)
   : base("Unable to open database '" + connectionString + "': " + innerException?.Message, innerException) {}
 }
 public class SqlExecutionErrorException : Exception { }
}
