/*
 * Holds a mutable pair of values of two types, read and replaced through Obj1 and Obj2. The
 * parameterless constructor leaves both at their type defaults.
 */
namespace Polenter.DesktopReminder {
    public class Tuple<T1, T2> {

        private T1 obj1;
        private T2 obj2;

        public Tuple() {
        }

        public Tuple(T1 obj1, T2 obj2) {
            this.Obj1 = obj1;
            this.Obj2 = obj2;
        }

        public T1 Obj1 {
            get {
                return obj1;
            }
            set {
                obj1 = value;
            }
        }

        public T2 Obj2 {
            get {
                return obj2;
            }
            set {
                obj2 = value;
            }
        }
    }
}
