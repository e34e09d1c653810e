/// <summary>
/// Selects tab selectNum on the assigned DCTab when the button acts.
/// </summary>
public class DCButtonToTabSelect : DCButtonToAction
{

  public DCTab tabSelect;

  public int selectNum;

  public override void ButtonAct()
  {
    tabSelect.TabSelect(selectNum);
  }

}
