/// <summary>
/// Runs scripted tutorial steps for the organize screen from a per-frame call to ContMainAfter. In
/// the INIT step it reads the shared drama state string kept by CollectorCommand, may seed that
/// state, and picks the matching token script. In the ACTION step it feeds that script to a fresh
/// CollectorCommand until a command asks to yield the frame. When the script ends, fails or an
/// error page is requested, it drops back to INIT. Most scripts set the drama state to a new value,
/// which decides what the next INIT pass starts.
/// </summary>
public class OrganizeTutorial {
  private enum eStep {
    NONE,
    INIT,
    ACTION,
  };

  private LayoutItemCollector m_LayoutItemCollector;
  /// <summary>
  /// INIT means no script is loaded yet; ACTION means m_Command_Default, m_Command_String and
  /// m_Command_Index describe a running script.
  /// </summary>
  private eStep m_Step;

  public OrganizeTutorial(LayoutItemCollector a_layout_itemcollector) {
    m_LayoutItemCollector = a_layout_itemcollector;
    m_Step = eStep.INIT;

    m_Command_Default = null;
    m_Command_String = null;
    m_Command_Index = -1;
  }

  /// <summary>
  /// One-shot static request, read only in INIT and only while the drama state is empty. It is
  /// cleared there even when the setting check below fails.
  /// </summary>
  public static bool s_tutoreq_support = false;

  /// <summary>
  /// True only while a script is running.
  /// </summary>
  public bool IsBusy() {
    if (m_Step == eStep.ACTION) { return true; }
    return false;
  }

  /// <summary>
  /// Returns false only from INIT when no script was started; every other path returns true.
  /// </summary>
  public bool ContMainAfter() {
    switch(m_Step) {
    case eStep.INIT:
      // Nothing starts while an error page is requested or when there is no collector to hand to
      // CollectorCommand.
      if (!ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() && m_LayoutItemCollector != null) {
        // Seeds the first organize state only when the tutorial check for id 4 fails and no other
        // drama state is active.
        if (!ComTutorial.ChkTutoId(4) && CollectorCommand.GetDramaState() == string.Empty) { CollectorCommand.SetDramaState("GetCommand_01_01_280_A"); }

        if (s_tutoreq_support && CollectorCommand.GetDramaState() == string.Empty) {
          s_tutoreq_support = false;

          // The support script is queued only when this setting entry is positive; otherwise the
          // request is simply consumed.
          if (OtherSettingsData.m_SettingParams[19][2] > 0) {
            CollectorCommand.SetDramaState("GetCommand_01_01_740_A");
          }
        }

        // Each known state gets a new CollectorCommand, index 0 and its script, then switches to
        // ACTION. Other states, such as the _B or _D values the scripts set, match no branch, so
        // the call returns false.
        if (CollectorCommand.GetDramaState() == "GetCommand_01_01_280_A") {
          m_Command_Default = new CollectorCommand(m_LayoutItemCollector);
          m_Command_Index = 0;
          m_Command_String = GetCommand_01_01_280_A();
          m_Step = eStep.ACTION;

          return true;
        } else if (CollectorCommand.GetDramaState() == "GetCommand_01_01_280_C") {
          m_Command_Default = new CollectorCommand(m_LayoutItemCollector);
          m_Command_Index = 0;
          m_Command_String = GetCommand_01_01_280_C();
          m_Step = eStep.ACTION;

          return true;
        } else if (CollectorCommand.GetDramaState() == "GetCommand_01_01_280_F") {
          m_Command_Default = new CollectorCommand(m_LayoutItemCollector);
          m_Command_Index = 0;
          m_Command_String = GetCommand_01_01_280_F();
          m_Step = eStep.ACTION;

          return true;
        } else if (CollectorCommand.GetDramaState() == "GetCommand_01_01_280_XXX") {
          m_Command_Default = new CollectorCommand(m_LayoutItemCollector);
          m_Command_Index = 0;
          m_Command_String = GetCommand_01_01_280_XXX();
          m_Step = eStep.ACTION;

          return true;
        } else if (CollectorCommand.GetDramaState() == "GetCommand_01_01_740_A") {
          m_Command_Default = new CollectorCommand(m_LayoutItemCollector);
          m_Command_Index = 0;
          m_Command_String = GetCommand_01_01_740_A();
          m_Step = eStep.ACTION;

          return true;
        }
      }

      return false;

    case eStep.ACTION:
      {
        // Cleared so the loop runs commands until one of them, or the guard below, asks to end
        // this frame.
        m_Command_Default.m_Command_FrameRequest = false;
        int loopcount = 0;
        bool is_change_drama_state = false;

        while(!m_Command_Default.m_Command_FrameRequest) {
          // Running past the last token ends the script normally.
          if (m_Command_Index >= m_Command_String.Length) {
            is_change_drama_state = true;
            m_Command_Default.m_Command_FrameRequest = true;
            break;
          }
          // The local hook gets first chance. A negative result means it did not handle the token,
          // so the default command runner is used instead.
          int result = CustomDoCommand(m_Command_String, m_Command_Index);
          if (result < 0) {
            result = m_Command_Default.DoCommand(m_Command_String, m_Command_Index);
          }
          // A positive result is the number of tokens consumed. For example, 3 moves the index
          // from 5 to 8. Zero leaves the index in place, so the same command is tried again.
          if (result > 0) {
            m_Command_Index += result;
          } else if (result == 0) {
            //NOP
          } else {
            // A negative result from the default runner marks the script for disposal after this
            // frame.
            is_change_drama_state = true;
          }
          ++loopcount;
          // Caps the work at 100 command attempts per frame, so a command that keeps returning 0
          // cannot hold the frame forever.
          if (loopcount >= 100) {
            m_Command_Default.m_Command_FrameRequest = true;
          }
        }
        // An error page request aborts the running script.
        if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest()) {
          is_change_drama_state = true;
        }
        // Resets to INIT, so the next call chooses a script from whatever drama state is current
        // then.
        if (is_change_drama_state) {
          m_Command_Default = null;
          m_Command_String = null;
          m_Command_Index = -1;
          m_Step = eStep.INIT;
        }
      }
      return true;

    default:
      break;
    }

    return true;
  }

  /// <summary>
  /// Shown cases return -1 whatever the index is, so every token currently falls through to
  /// CollectorCommand.DoCommand.
  /// </summary>
  private int CustomDoCommand(string[] a_command_string, int a_command_index) {
    if (a_command_index >= a_command_string.Length) {
      return -1;
    }

    return -1;
  }

  /// <summary>
  /// Flat token list that the command runner walks from index 0. It ends by setting the state to
  /// _280_B. No INIT branch matches that state, so later INIT passes start nothing while it holds.
  /// </summary>
  private string[] GetCommand_01_01_280_A() { return new string[]
    {
      "StopWarningSe",

      "WaitInitLayoutData",
      "OrganizeLayoutDataNewViewListMenu",
      "WaitOpenLayoutData",
      "OrganizeLayoutDataNewViewListMenu",
      "GrayLockButton", "OrganizeLayoutDataNewViewListMenu.PrevPageButton", "true", "false",
      "GrayLockButton", "OrganizeLayoutDataNewViewListMenu.NextPageButton", "true", "false",
      "GrayLockButton", "OrganizeLayoutDataNewViewListMenu.SelectAll", "true", "false",
      "GrayLockButton", "OrganizeLayoutDataNewViewListMenu.Support", "true", "false",
      "GrayLockButton", "OrganizeLayoutDataNewViewListMenu.ReturnButton", "true", "false",
      "CallCollectEvent", "OrganizeLayoutDataNewViewListMenu", "GetCommand_01_01_280_A_GrayLock", "0",
      "DramaStart", "01_01_280", "DEFAULT", "false",
      "IsDramaSleep", "WaitFrame", "5", "NoGrayLockButton", "OrganizeLayoutDataNewViewListItemSet.6.ListItemButton", "false", "false",
      "StartHookButton", "OrganizeLayoutDataNewViewListItemSet.6.ListItemButton", "WaitHookButton",

      "IsDramaSleep", "DramaWakeup", "A_1",

      "SetDramaState", "GetCommand_01_01_280_B",
    }
  ; }

  /// <summary>
  /// Same button locking as the _280_A script, but it waits on the equip button. It ends by setting
  /// the state to _280_D, which INIT does not match.
  /// </summary>
  private string[] GetCommand_01_01_280_C() { return new string[]
    {
      "WaitInitLayoutData",
      "OrganizeLayoutDataNewViewListMenu",
      "WaitOpenLayoutData",
      "OrganizeLayoutDataNewViewListMenu",
      "GrayLockButton", "OrganizeLayoutDataNewViewListMenu.PrevPageButton", "true", "false",
      "GrayLockButton", "OrganizeLayoutDataNewViewListMenu.NextPageButton", "true", "false",
      "GrayLockButton", "OrganizeLayoutDataNewViewListMenu.SelectAll", "true", "false",
      "GrayLockButton", "OrganizeLayoutDataNewViewListMenu.Support", "true", "false",
      "GrayLockButton", "OrganizeLayoutDataNewViewListMenu.ReturnButton", "true", "false",
      "CallCollectEvent", "OrganizeLayoutDataNewViewListMenu", "GetCommand_01_01_280_C_GrayLock", "0",
      "IsDramaSleep", "DramaWakeup", "C_1",

      "IsDramaSleep", "GrayLockButton", "OrganizeLayoutDataNewViewListItemSet.6.EquipButton", "false", "false",
      "StartHookButton", "OrganizeLayoutDataNewViewListItemSet.6.EquipButton", "WaitHookButton",

      "IsDramaSleep", "DramaWakeup", "C_2",

      "SetDramaState", "GetCommand_01_01_280_D",
    }
  ; }

  /// <summary>
  /// Only moves the state on to _280_G.
  /// </summary>
  private string[] GetCommand_01_01_280_F() { return new string[]
    {
      "SetDramaState", "GetCommand_01_01_280_G",
    }
  ; }

  /// <summary>
  /// Sets the state to _280_XXX2 partway through. It then marks STEP_ORGANIZATION cleared, where
  /// ToString yields the enum member name, and ends with an empty state. With the state empty, a
  /// later INIT pass can seed _280_A again if tutorial check 4 still fails.
  /// </summary>
  private string[] GetCommand_01_01_280_XXX() { return new string[]
    {
      "StopWarningSe",

      "IsDramaSleep", "DramaWakeup", "E_1",
      "IsDramaPlayEnd", "DramaReset",
      "DramaStart", "01_01_290", "DEFAULT", "true",
      "WaitFrame", "30",
      "IsDramaPlayEnd", "DramaReset",

      "SetDramaState", "GetCommand_01_01_280_XXX2",

      "WaitInitLayoutData",
      "OrganizeLayoutDataNewViewListMenu",
      "WaitOpenLayoutData",
      "OrganizeLayoutDataNewViewListMenu",
      "GrayLockButton", "OrganizeLayoutDataNewViewListMenu.PrevPageButton", "true", "false",
      "GrayLockButton", "OrganizeLayoutDataNewViewListMenu.NextPageButton", "true", "false",
      "GrayLockButton", "OrganizeLayoutDataNewViewListMenu.SelectAll", "true", "false",
      "GrayLockButton", "OrganizeLayoutDataNewViewListMenu.Support", "true", "false",
      "GrayLockButton", "OrganizeLayoutDataNewViewListMenu.ReturnButton", "true", "false",
      "CallCollectEvent", "OrganizeLayoutDataNewViewListMenu", "GetCommand_01_01_280_XXX_GrayLock", "0",
      "StopBgmScene",

      "DramaStart", "01_01_295", "DEFAULT", "false",
      "IsDramaSleep", "CallCollectEvent", "OrganizeLayoutDataNewViewListMenu", "GetCommand_01_01_280_XXX_DragStart", "0",
      "CallCollectEvent", "OrganizeLayoutDataNewViewListMenu", "GetCommand_01_01_280_XXX_DragEnd", "0",

      "DramaWakeup", "F_1",
      "IsDramaSleep", "SetTutoClear", (TutoData.eTutoDef.STEP_ORGANIZATION).ToString(),

      "GrayLockButton", "OrganizeLayoutDataNewViewListMenu.ReturnButton", "false", "false",
      "StartHookButton", "OrganizeLayoutDataNewViewListMenu.ReturnButton", "WaitHookButton",

      "IsDramaSleep", "DramaWakeup", "F_2",

      "IsDramaPlayEnd",
      "SetDramaState", string.Empty,
      "StartWarningSe",
    }
  ; }

  /// <summary>
  /// Marks STEP_SUPPORT_WEAPON cleared and empties the drama state before resetting the drama.
  /// </summary>
  private string[] GetCommand_01_01_740_A() { return new string[]
    {
      "StopWarningSe",

      "DramaStart", "01_01_740", "DEFAULT", "false",
      "IsDramaPlayEnd", "SetTutoClear", (TutoData.eTutoDef.STEP_SUPPORT_WEAPON).ToString(),

      "SetDramaState", string.Empty,
      "DramaReset",
    }
  ; }

  /// <summary>
  /// Created fresh for each script and set to null when the script ends.
  /// </summary>
  private CollectorCommand m_Command_Default;
  private string[] m_Command_String;
  /// <summary>
  /// -1 whenever no script is running.
  /// </summary>
  private int m_Command_Index = -1;
}
