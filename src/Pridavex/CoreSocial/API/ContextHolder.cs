/// <summary>
/// Base that stores the Scope given to its constructor and returns it unchanged.
/// </summary>
internal class ContextHolder
{
  private Scope _context;

  protected ContextHolder(Scope context)
  {
    SetContext(context);
  }

  public Scope Context()
  {
    return _context;
  }

  private void SetContext(Scope value)
  {
    _context = value;
  }
}
