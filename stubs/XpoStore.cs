// Stand-in for DevExpress XPO, written for this program (not DevExpress code): the storage side. One XML file per
// database holds one <Object Class=".." Key=".." [Deleted="true"]> element per persistent object, with one child
// element per stored property (invariant string form; references as the referenced object's key; null = absent).
// The file is read fully and written fully (temp file + replace); no handle stays open between calls.
using System; using System.ComponentModel; using System.Collections; using System.Collections.Generic; using System.Globalization;
using System.IO; using System.Linq; using System.Reflection; using System.Runtime.CompilerServices; using System.Text;
using System.Xml; using System.Xml.Linq;
using DevExpress.Data.Filtering; using DevExpress.Xpo.DB.Exceptions;
namespace DevExpress.Xpo {
 internal sealed class XpoRecord { public string Class, Key; public bool Deleted; public Dictionary<string, string> Values; }

 /// <summary>Parsed content of a database file. Records are never changed in place: a commit puts new ones.</summary>
 internal sealed class XpoSnapshot {
  readonly Dictionary<string, XpoRecord> byId; Dictionary<string, List<XpoRecord>> byKey;
  public XpoSnapshot() : this(new Dictionary<string, XpoRecord>()) {}
  XpoSnapshot(Dictionary<string, XpoRecord> byId) { this.byId = byId; }
  public IEnumerable<XpoRecord> Records => byId.Values;
  public XpoSnapshot Clone() => new XpoSnapshot(new Dictionary<string, XpoRecord>(byId));
  public XpoRecord Put(XpoRecord r) { byId[r.Class + "\n" + r.Key] = r; byKey = null; return r; }
  public void Remove(string cls, string key) { byId.Remove(cls + "\n" + key); byKey = null; }
  public void RemoveWhere(Func<XpoRecord, bool> match) { foreach (var k in byId.Where(e => match(e.Value)).Select(e => e.Key).ToList()) byId.Remove(k); byKey = null; }
  public XpoRecord Find(Type type, string key) {
   var index = byKey;
   if (index == null) byKey = index = byId.Values.GroupBy(r => r.Key).ToDictionary(g => g.Key, g => g.ToList());
   return index.TryGetValue(key, out var list) ? list.FirstOrDefault(r => XPClassInfo.Resolve(r.Class) is Type t && type.IsAssignableFrom(t)) : null;
  }
 }

 /// <summary>Data layer over one XML file. Parsed content is shared per path inside the process and re-read when the
 /// file's time stamp or size changes (another process wrote it).</summary>
 internal sealed class XmlDataLayer : IDataLayer {
  const string RootName = "XpoDatabase";
  sealed class FileState { public XpoSnapshot Snapshot; public DateTime Time; public long Length; public long Generation; }
  static readonly Dictionary<string, FileState> files = new Dictionary<string, FileState>(Path.DirectorySeparatorChar == '\\' ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal);
  readonly string path, connectionString; readonly FileState state;
  XmlDataLayer(string path, string connectionString) {
   this.path = path; this.connectionString = connectionString;
   lock (files) { if (!files.TryGetValue(path, out state)) files[path] = state = new FileState(); }
  }
  public long Generation { get { lock (state) return state.Generation; } }
  public void Dispose() => XpoDefault.Closed(this);   // no file handle is held between calls

  internal static XmlDataLayer Open(string connectionString, bool create) {
   XmlDataLayer layer;
   try { layer = new XmlDataLayer(Path.GetFullPath(PathOf(connectionString)), connectionString); }
   catch (Exception e) { throw new UnableToOpenDatabaseException(connectionString, e); }
   lock (layer.state) {
    try {
     var fi = new FileInfo(layer.path);
     if (!fi.Exists || (create && fi.Length == 0)) {   // an empty file holds nothing yet: it becomes a new database
      if (!create) throw new FileNotFoundException($"The database file '{layer.path}' does not exist.", layer.path);
      layer.SaveLocked(new XpoSnapshot());
     }
     layer.ReadLocked();
    } catch (Exception e) { throw new UnableToOpenDatabaseException(connectionString, e); }
   }
   return layer;
  }
  static string PathOf(string cs) {
   if (string.IsNullOrWhiteSpace(cs)) throw new ArgumentException("The connection string is empty.");
   if (cs.IndexOf('=') < 0) return cs;
   var b = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = cs };
   foreach (var k in new[] { "Data Source", "DataSource", "Database" }) if (b.TryGetValue(k, out var v) && !string.IsNullOrEmpty(v as string)) return (string)v;
   throw new ArgumentException("The connection string names no database file (Data Source=...).");
  }

  public XpoSnapshot Read() {
   lock (state) {
    try { return ReadLocked(); } catch (Exception e) { throw new UnableToOpenDatabaseException(connectionString, e); }
   }
  }
  /// <summary>Applies a change to the current file content and writes the whole file.</summary>
  public void Write(Action<XpoSnapshot> change) {
   lock (state) {
    var snap = Read().Clone();
    change(snap);
    SaveLocked(snap);
   }
  }
  XpoSnapshot ReadLocked() {
   var fi = new FileInfo(path);
   if (!fi.Exists) throw new FileNotFoundException($"The database file '{path}' does not exist.", path);
   if (state.Snapshot != null && fi.LastWriteTimeUtc == state.Time && fi.Length == state.Length) return state.Snapshot;
   var snap = Parse(File.ReadAllBytes(path));
   state.Snapshot = snap; state.Time = fi.LastWriteTimeUtc; state.Length = fi.Length; state.Generation++;
   return snap;
  }
  XpoSnapshot Parse(byte[] bytes) {
   XDocument doc;
   try { using (var ms = new MemoryStream(bytes)) doc = XDocument.Load(ms, LoadOptions.PreserveWhitespace); }
   catch (XmlException e) { throw new InvalidDataException($"The file '{path}' is not a database of this program or is damaged ({e.Message}).", e); }
   if (doc.Root == null || doc.Root.Name.LocalName != RootName)
    throw new InvalidDataException($"The file '{path}' is not a database of this program (root element <{doc.Root?.Name.LocalName}>, expected <{RootName}>).");
   var snap = new XpoSnapshot();
   foreach (var el in doc.Root.Elements("Object")) {
    var rec = new XpoRecord { Class = (string)el.Attribute("Class"), Key = (string)el.Attribute("Key"), Values = new Dictionary<string, string>() };
    if (rec.Class == null || rec.Key == null) throw new InvalidDataException($"The file '{path}' is damaged: an <Object> element lacks its Class or Key attribute.");
    rec.Deleted = el.Attribute("Deleted") is XAttribute d && XmlConvert.ToBoolean(d.Value);
    foreach (var v in el.Elements())
     rec.Values[XmlConvert.DecodeName(v.Name.LocalName)] = v.Attribute("Base64") != null ? Encoding.UTF8.GetString(Convert.FromBase64String(v.Value)) : v.Value;
    snap.Put(rec);
   }
   return snap;
  }
  void SaveLocked(XpoSnapshot snap) {
   var root = new XElement(RootName, new XAttribute("Format", 1));
   foreach (var r in snap.Records) {
    var el = new XElement("Object", new XAttribute("Class", r.Class), new XAttribute("Key", r.Key));
    if (r.Deleted) el.Add(new XAttribute("Deleted", true));
    foreach (var v in r.Values) {
     var name = XmlConvert.EncodeLocalName(v.Key);
     el.Add(IsXmlText(v.Value) ? new XElement(name, v.Value) : new XElement(name, new XAttribute("Base64", true), Convert.ToBase64String(Encoding.UTF8.GetBytes(v.Value))));
    }
    root.Add(el);
   }
   var tmp = path + ".saving";
   try {
    var settings = new XmlWriterSettings { Indent = true, NewLineHandling = NewLineHandling.Entitize, Encoding = new UTF8Encoding(false) };
    using (var w = XmlWriter.Create(tmp, settings)) new XDocument(root).Save(w);
    if (!File.Exists(path)) File.Move(tmp, path);
    else try { File.Replace(tmp, path, null); } catch (Exception e) when (e is IOException || e is PlatformNotSupportedException) { File.Copy(tmp, path, true); }
   } finally { if (File.Exists(tmp)) File.Delete(tmp); }
   var fi = new FileInfo(path);
   state.Snapshot = snap; state.Time = fi.LastWriteTimeUtc; state.Length = fi.Length; state.Generation++;
  }
  static bool IsXmlText(string s) {
   for (int i = 0; i < s.Length; i++) {
    if (XmlConvert.IsXmlChar(s[i])) continue;
    if (i + 1 < s.Length && XmlConvert.IsXmlSurrogatePair(s[i + 1], s[i])) { i++; continue; }
    return false;
   }
   return true;
  }
 }

 internal sealed class XPMember {
  public readonly PropertyInfo Prop; public readonly string Name; public readonly bool IsRef;
  public XPMember(PropertyInfo p, string name) { Prop = p; Name = name; IsRef = typeof(XPBaseObject).IsAssignableFrom(p.PropertyType); }
 }

 /// <summary>Persistence metadata from reflection: public read/write properties persist unless [NonPersistent];
 /// the [Key] property is the key (an internal auto-generated int when there is none).</summary>
 internal sealed class XPClassInfo {
  static readonly Dictionary<Type, XPClassInfo> infos = new Dictionary<Type, XPClassInfo>();
  static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
  static int scannedAssemblies;
  public readonly Type Type, Root, KeyType; public readonly PropertyInfo Key; public readonly bool AutoKey, SoftDelete; public readonly XPMember[] Members;
  public static XPClassInfo Get(Type t) {
   lock (infos) { if (!infos.TryGetValue(t, out var ci)) { infos[t] = ci = new XPClassInfo(t); types[t.FullName] = t; } return ci; }
  }
  public static Type Resolve(string name) {
   lock (infos) {
    if (types.TryGetValue(name, out var t)) return t;
    var assemblies = AppDomain.CurrentDomain.GetAssemblies();
    if (assemblies.Length != scannedAssemblies) {
     scannedAssemblies = assemblies.Length;
     foreach (var a in assemblies) {
      Type[] all; try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); } catch { continue; }
      foreach (var x in all) if (x.IsClass && typeof(XPBaseObject).IsAssignableFrom(x) && x.FullName != null && !types.ContainsKey(x.FullName)) types[x.FullName] = x;
     }
    }
    return types.TryGetValue(name, out t) ? t : null;
   }
  }
  static bool IsBase(Type t) => t == typeof(XPBaseObject) || t == typeof(XPCustomObject) || t == typeof(XPLiteObject) || t == typeof(object);
  static int Depth(Type t) { int d = 0; for (; t != null; t = t.BaseType) d++; return d; }
  XPClassInfo(Type t) {
   Type = t; var r = t; while (r.BaseType != null && !IsBase(r.BaseType)) r = r.BaseType; Root = r;
   SoftDelete = typeof(XPCustomObject).IsAssignableFrom(t);
   // Public fields are never stored here, only public read/write properties. XPO also persists the
   // public fields of a persistent class.
   Members = t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
    .Where(p => p.GetIndexParameters().Length == 0 && p.GetGetMethod() != null && p.GetSetMethod() != null && !IsBase(p.DeclaringType)
             && !Attribute.IsDefined(p, typeof(NonPersistentAttribute), true))
    .GroupBy(p => p.Name).Select(g => g.OrderByDescending(p => Depth(p.DeclaringType)).First())
    .Where(p => typeof(XPBaseObject).IsAssignableFrom(p.PropertyType) || XpoValues.IsSimple(p.PropertyType))
    .Select(p => new XPMember(p, (Attribute.GetCustomAttribute(p, typeof(PersistentAttribute), true) as PersistentAttribute)?.MapTo ?? p.Name)).ToArray();
   Key = Members.Select(m => m.Prop).FirstOrDefault(p => Attribute.IsDefined(p, typeof(KeyAttribute), true));
   AutoKey = Key == null || ((KeyAttribute)Attribute.GetCustomAttribute(Key, typeof(KeyAttribute), true)).AutoGenerate;
   KeyType = Key == null ? typeof(int) : Nullable.GetUnderlyingType(Key.PropertyType) ?? Key.PropertyType;
  }
  /// <summary>The stored key of an object, or null while it has none.</summary>
  public string KeyOf(XPBaseObject o) {
   if (Key == null) return o.oid == 0 ? null : o.oid.ToString(CultureInfo.InvariantCulture);
   var s = XpoValues.Format(Key.GetValue(o, null));
   return string.IsNullOrEmpty(s) ? null : s;
  }
  /// <summary>A key value given by the program (GetObjectByKey) in stored form; null when it does not fit the key type.</summary>
  public string FormatKey(object key) {
   if (key == null) return null;
   try { return XpoValues.Format(KeyType.IsInstanceOfType(key) ? key : KeyType == typeof(Guid) ? new Guid(key.ToString()) : Convert.ChangeType(key, KeyType, CultureInfo.InvariantCulture)); }
   catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { return null; }
  }
  public bool NeedsGeneratedKey(XPBaseObject o) {
   if (!AutoKey) return false;
   if (Key == null) return o.oid == 0;
   var v = Key.GetValue(o, null);
   return v == null || (v is string s && s.Length == 0) || (v is Guid g && g == Guid.Empty) || (v is IConvertible && !(v is string) && Convert.ToDecimal(v, CultureInfo.InvariantCulture) == 0);
  }
  public void SetKey(XPBaseObject o, object v) {
   if (Key == null) o.oid = Convert.ToInt32(v, CultureInfo.InvariantCulture);
   else Key.SetValue(o, KeyType == typeof(string) ? v.ToString() : KeyType.IsInstanceOfType(v) ? v : Convert.ChangeType(v, KeyType, CultureInfo.InvariantCulture), null);
  }
 }

 /// <summary>Invariant string form of stored values. DateTime keeps Utc (suffix Z); local times are stored as wall-clock
 /// times and read back with Kind Unspecified, like a database column.</summary>
 internal static class XpoValues {
  static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
  public static bool IsSimple(Type t) {
   t = Nullable.GetUnderlyingType(t) ?? t;
   if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(DateTimeOffset)
       || t == typeof(TimeSpan) || t == typeof(Guid) || t == typeof(byte[])) return true;
   if (typeof(IEnumerable).IsAssignableFrom(t)) return false;
   var c = TypeDescriptor.GetConverter(t);
   return c.GetType() != typeof(TypeConverter) && c.CanConvertFrom(typeof(string)) && c.CanConvertTo(typeof(string));
  }
  public static string Format(object v) {
   switch (v) {
    case null: return null;
    case string s: return s;
    case DateTime d: return (d.Kind == DateTimeKind.Local ? DateTime.SpecifyKind(d, DateTimeKind.Unspecified) : d).ToString("o", Inv);   // local: wall-clock time
    case DateTimeOffset d: return d.ToString("o", Inv);
    case bool b: return b ? "true" : "false";
    case byte[] a: return Convert.ToBase64String(a);
    case TimeSpan ts: return ts.ToString("c", Inv);
    case Guid g: return g.ToString("D");
    case double x: return x.ToString("R", Inv);
    case float x: return x.ToString("R", Inv);
    case Enum e: return Convert.ToString(Convert.ChangeType(e, Enum.GetUnderlyingType(e.GetType()), Inv), Inv);
    case IConvertible c: return c.ToString(Inv);
    default: return TypeDescriptor.GetConverter(v.GetType()).ConvertToInvariantString(v);
   }
  }
  /// <summary>Parses a stored value; a missing (null) or unreadable one gives the type's default.</summary>
  public static object Parse(string s, Type t) {
   var u = Nullable.GetUnderlyingType(t) ?? t;
   if (s != null) try {
    if (u == typeof(string)) return s;
    if (u == typeof(DateTime)) return DateTime.Parse(s, Inv, DateTimeStyles.RoundtripKind);
    if (u == typeof(DateTimeOffset)) return DateTimeOffset.Parse(s, Inv, DateTimeStyles.RoundtripKind);
    if (u == typeof(bool)) return XmlConvert.ToBoolean(s.Trim().ToLowerInvariant());
    if (u == typeof(byte[])) return Convert.FromBase64String(s);
    if (u == typeof(TimeSpan)) return TimeSpan.Parse(s, Inv);
    if (u == typeof(Guid)) return new Guid(s);
    if (u.IsEnum) return s.Length > 0 && (char.IsDigit(s[0]) || s[0] == '-') ? Enum.ToObject(u, Convert.ChangeType(s, Enum.GetUnderlyingType(u), Inv)) : Enum.Parse(u, s, true);
    if (typeof(IConvertible).IsAssignableFrom(u)) return Convert.ChangeType(s, u, Inv);
    return TypeDescriptor.GetConverter(u).ConvertFromInvariantString(s);
   } catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException || e is InvalidCastException || e is NotSupportedException) {}
   return t.IsValueType && Nullable.GetUnderlyingType(t) == null ? Activator.CreateInstance(t) : null;
  }
 }

 /// <summary>Evaluates criteria in memory. Only BinaryOperator (property == value) exists in the program; its operands
 /// are read from members named PropertyName/Value (or LeftOperand.PropertyName/RightOperand.Value). A criterion whose
 /// operands cannot be read, or that names a property the class lacks, matches nothing.</summary>
 internal static class XpoCriteria {
  public static bool Fit(object o, CriteriaOperator c) {
   if (!(Member(c, "PropertyName") is string name)) name = Member(Member(c, "LeftOperand"), "PropertyName") as string;
   if (name == null) return false;
   var value = HasMember(c, "Value") ? Member(c, "Value") : Member(Member(c, "RightOperand"), "Value");
   var p = o.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
   return p != null && ValueEquals(p.GetValue(o, null), value);
  }
  static bool HasMember(object o, string name) => Find(o, name) != null;
  static object Member(object o, string name) {
   switch (Find(o, name)) { case PropertyInfo p: return p.GetValue(o, null); case FieldInfo f: return f.GetValue(o); default: return null; }
  }
  static MemberInfo Find(object o, string name) {
   const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
   for (var t = o?.GetType(); t != null; t = t.BaseType) {
    var p = t.GetProperty(name, all); if (p != null && p.GetIndexParameters().Length == 0) return p;
    var f = t.GetField(name, all) ?? t.GetField("<" + name + ">k__BackingField", all) ?? t.GetField(char.ToLowerInvariant(name[0]) + name.Substring(1), all); if (f != null) return f;
   }
   return null;
  }
  static bool ValueEquals(object a, object b) {
   if (a == null || b == null) return a == null && b == null;
   if (a is XPBaseObject x) return ReferenceEquals(a, b) || (b is XPBaseObject y ? x.key != null && x.key == y.key : x.key == XpoValues.Format(b));
   try {
    if (a is Enum) return Convert.ToInt64(a, CultureInfo.InvariantCulture) == Convert.ToInt64(b, CultureInfo.InvariantCulture);
    return Equals(a, a.GetType().IsInstanceOfType(b) ? b : Convert.ChangeType(b, a.GetType(), CultureInfo.InvariantCulture));
   } catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { return false; }
  }
 }

 internal sealed class RefEq : IEqualityComparer<object> {
  public static readonly RefEq Instance = new RefEq();
  public new bool Equals(object a, object b) => ReferenceEquals(a, b);
  public int GetHashCode(object o) => RuntimeHelpers.GetHashCode(o);
 }
}
