namespace App.Core.State {
  /// <summary>
  /// Holds a counter together with the delete action it belongs to
  /// </summary>
  internal class StatusHolder {
    /// <summary>
    /// Starts at 0 and has no bounds check, so any int, including negatives, is accepted.
    /// </summary>
    private int counter;
    /// <summary>
    /// Starts at the type's default until a caller assigns it.
    /// </summary>
    private bb.DeleteAction endpoint;

    public StatusHolder(bb.DeleteAction endpoint, int counter = 0) {
      this.endpoint = endpoint;
      this.counter = counter;
    }

    public int Counter {
      get { return counter; }
      set { counter = value; }
    }

    public bb.DeleteAction Endpoint {
      get { return endpoint; }
      set { endpoint = value; }
    }
  }
}
