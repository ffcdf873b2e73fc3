using System; using System.ComponentModel; using System.Collections; using System.Collections.Generic; using System.Linq;
using DevExpress.Data.Filtering;
namespace DevExpress.Xpo {
 public interface IDataLayer : IDisposable {}
 public class Session : Component {
  public Session() {} public Session(IDataLayer layer, params IDisposable[] disposeOnDisconnect) {}
  public static Session DefaultSession { get; }
  public T GetObjectByKey<T>(object key) => default(T);
  public object GetObjectByKey(Type classType, object key) => null;
  public void Delete(object theObject) {} public void Delete(ICollection objects) {}
  public void Save(object theObject) {} public void Save(ICollection objects) {}
  public void PurgeDeletedObjects() {}
  public NestedUnitOfWork BeginNestedUnitOfWork() => null;
  public XPQuery<T> Query<T>() => null;
  public XPQuery<T> QueryInTransaction<T>() => null;
  public IDataLayer DataLayer { get; }
 }
 public class UnitOfWork : Session { public UnitOfWork() {} public UnitOfWork(IDataLayer layer, params IDisposable[] disposeOnDisconnect) {} public void CommitChanges() {} }
 public class NestedUnitOfWork : UnitOfWork { }
 public class XPQuery<T> : IQueryable<T> { public Type ElementType => null; public System.Linq.Expressions.Expression Expression => null; public IQueryProvider Provider => null; public IEnumerator<T> GetEnumerator() => null; IEnumerator IEnumerable.GetEnumerator() => null; }
 public class XPBaseObject {
  public XPBaseObject() {} public XPBaseObject(Session session) {}
  public Session Session { get; }
  public bool IsDeleted { get; }
  public virtual void AfterConstruction() {}
  protected virtual void OnSaving() {}
  protected virtual void OnChanged(string propertyName, object oldValue, object newValue) {}
  protected void OnChanged(string propertyName) {}
  protected bool SetPropertyValue<T>(string propertyName, ref T propertyValueHolder, T newValue) => true;
  protected T GetDelayedPropertyValue<T>(string propertyName) => default(T);
  protected bool SetDelayedPropertyValue<T>(string propertyName, T value) => true;
  protected XPCollection<T> GetCollection<T>(string propertyName) where T : class => null;
  public void Save() {} public void Delete() {} public void Reload() {}
 }
 public class XPCustomObject : XPBaseObject { public XPCustomObject() {} public XPCustomObject(Session session) : base(session) {} }
 public class XPLiteObject : XPBaseObject { public XPLiteObject() {} public XPLiteObject(Session session) : base(session) {} }
 public class XPCollection<T> : Component, IList, IEnumerable<T>, IBindingList, ITypedList where T : class {
  public XPCollection() {} public XPCollection(Session session) {} public XPCollection(Session session, CriteriaOperator theCriteria, params SortProperty[] sortProperties) {}
  public Session Session { get; }
  public bool SelectDeleted { get; set; }
  public virtual void Reload() {}
  protected virtual object CreateAddNewInstance() => null;
  public int Count => 0; public int Add(object o) => 0; public T this[int index] => null;
  // IList/IBindingList/ITypedList members elided for brevity
  object IList.this[int i] { get => null; set {} } bool IList.IsReadOnly => false; bool IList.IsFixedSize => false; void IList.Clear() {} bool IList.Contains(object v) => false; int IList.IndexOf(object v) => -1; void IList.Insert(int i, object v) {} void IList.Remove(object v) {} void IList.RemoveAt(int i) {}
  void ICollection.CopyTo(Array a, int i) {} object ICollection.SyncRoot => null; bool ICollection.IsSynchronized => false;
  public IEnumerator<T> GetEnumerator() => null; IEnumerator IEnumerable.GetEnumerator() => null;
  bool IBindingList.AllowNew => true; bool IBindingList.AllowEdit => true; bool IBindingList.AllowRemove => true; bool IBindingList.SupportsChangeNotification => true; bool IBindingList.SupportsSearching => false; bool IBindingList.SupportsSorting => false; bool IBindingList.IsSorted => false; PropertyDescriptor IBindingList.SortProperty => null; ListSortDirection IBindingList.SortDirection => ListSortDirection.Ascending; public event ListChangedEventHandler ListChanged; object IBindingList.AddNew() => null; void IBindingList.AddIndex(PropertyDescriptor p) {} void IBindingList.ApplySort(PropertyDescriptor p, ListSortDirection d) {} int IBindingList.Find(PropertyDescriptor p, object k) => -1; void IBindingList.RemoveIndex(PropertyDescriptor p) {} void IBindingList.RemoveSort() {}
  string ITypedList.GetListName(PropertyDescriptor[] a) => ""; PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] a) => null;
 }
 public class SortProperty { }
 public class XpoDefault { public static IDataLayer GetDataLayer(string connectionString, DevExpress.Xpo.DB.AutoCreateOption defaultAutoCreateOption) => null; }
 [AttributeUsage(AttributeTargets.Property|AttributeTargets.Field)] public class KeyAttribute : Attribute { public KeyAttribute() {} public KeyAttribute(bool autoGenerate) {} public bool AutoGenerate { get; set; } }
 [AttributeUsage(AttributeTargets.Property|AttributeTargets.Field)] public class SizeAttribute : Attribute { public const int Unlimited = -1; public SizeAttribute(int size) {} }
 [AttributeUsage(AttributeTargets.Property|AttributeTargets.Field|AttributeTargets.Class)] public class NonPersistentAttribute : Attribute {}
 [AttributeUsage(AttributeTargets.Property|AttributeTargets.Field|AttributeTargets.Class)] public class PersistentAttribute : Attribute { public PersistentAttribute() {} public PersistentAttribute(string mapTo) {} }
 [AttributeUsage(AttributeTargets.Property|AttributeTargets.Field)] public class AssociationAttribute : Attribute { public AssociationAttribute() {} public AssociationAttribute(string name) {} }
 [AttributeUsage(AttributeTargets.Property|AttributeTargets.Field)] public class DelayedAttribute : Attribute { public DelayedAttribute() {} }
}
namespace DevExpress.Xpo.DB { public enum AutoCreateOption { DatabaseAndSchema, SchemaOnly, None, SchemaAlreadyExists } public class AccessConnectionProvider { public static string GetConnectionString(string database) => null; } }
namespace DevExpress.Xpo.DB.Exceptions { public class UnableToOpenDatabaseException : Exception { } public class SqlExecutionErrorException : Exception { } }
