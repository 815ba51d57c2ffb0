/*
 * Shows a confirm window that compares ManageData.m_WeaponRepositoryAddMagStone with the user's
 * MagStoneRest, then runs the server calls that follow a DECIDE press. InitStart opens the window
 * and requests WAIT_INPUT. The owner then calls ContMain each frame until it returns false. DECIDE
 * moves through ACCESS_USE_ITEM and ACCESS_USER_DATA to FINISH, and OK, CANCEL or EXIT go straight
 * to FINISH. FINISH then drops back to NONE.
 */
using UnityEngine;
public class VillageDispWeaponRepoAdd {
  private ComNetReqItemUse m_NetItemUse;
  private ComNetGetUserDataAll m_NetGetUserData;

  private UserData m_UserData;

  private int m_CntMainStep = -1;
  /// <summary>
  /// Both this and m_MainStepReq start at NONE, so ContMain returns false until InitStart sets a
  /// request.
  /// </summary>
  private VillageDispWeaponRepoAdd.eMainStep m_MainStep;
  private VillageDispWeaponRepoAdd.eMainStep m_MainStepReq;
  /// <summary>
  /// InitStart sets this to 1, and it is sent after -1 as the second argument of the item-use
  /// request.
  /// </summary>
  private int m_ItemType;

  public VillageDispWeaponRepoAdd() {
    this.m_NetItemUse = new ComNetReqItemUse();
    this.m_NetGetUserData = new ComNetGetUserDataAll();
    this.m_UserData = new UserData();
  }

  ~VillageDispWeaponRepoAdd() {
    this.m_NetItemUse = null;
    this.m_NetGetUserData = null;
    this.m_UserData = null;
  }

  public void InitStart() {
    int itemId = ParamCommon.GetItemIdFromItemNo(10001);
    string name = ParamCommon.GetItemFromItemId(itemId).GetName();
    string oldvalue = ComUser.ManageData.m_WeaponRepositoryAddMagStone.ToString();
    string empty = string.Empty;
    // Picks the window by comparing the required count with what the user holds. With 10 required
    // and 5 held, the four-argument window 285 opens with the name repeated last. With 5 required
    // and 5 held, the test fails and the three-argument window 283 opens.
    if (ComUser.ManageData.m_WeaponRepositoryAddMagStone > ComUser.MagStoneRest)
      ComDisp2DMain.Window.SetComSItemWindowDispReq1(itemId, 285, new object[4] {
        name,
        oldvalue,
        empty,
        name
      });
    else
      ComDisp2DMain.Window.SetComSItemWindowDispReq2(itemId, 283, new object[3] {
        name,
        oldvalue,
        empty
      });
    this.m_ItemType = 1;
    this.m_MainStepReq = VillageDispWeaponRepoAdd.eMainStep.WAIT_INPUT;
  }

  private void SetFinish() {
    this.m_MainStepReq = VillageDispWeaponRepoAdd.eMainStep.NONE;
  }

  private void ContAccessUseItem() {
    // The request is sent only on the step's first frame, at count 0. Later frames only poll its
    // status, so it is not resent while pending.
    if (this.m_CntMainStep == 0)
      this.m_NetItemUse.Request(new object[2] {
        -1,
        this.m_ItemType
      });
    if (this.m_NetItemUse.ChkSuccess())
      this.m_MainStepReq = this.m_MainStep + 1;
    else if (this.m_NetItemUse.ChkFailed()) {
      SceneGame.SetErrorPage(eErrorType.ERROR_CODE, this.m_NetItemUse.ResultCode, this.m_NetItemUse.ErrorMessage);
    } else {
      if (!this.m_NetItemUse.ChkError())
        return;
      SceneGame.SetErrorPage(eErrorType.ERROR_CODE, this.m_NetItemUse.ResultCode, this.m_NetItemUse.ErrorMessage);
    }
  }

  private void ContAccessUserData() {
    if (this.m_CntMainStep == 0)
      this.m_NetGetUserData.Request(new object[2] {
        this.m_UserData,
        ComUser.UserId
      });
    if (this.m_NetGetUserData.ChkSuccess()) {
      // m_UserData, the object passed with the request, is handed to ComUser before the step
      // advances to FINISH.
      ComUser.GetUserData(this.m_UserData);
      this.m_MainStepReq = this.m_MainStep + 1;
    } else if (this.m_NetGetUserData.ChkFailed()) {
      SceneGame.SetErrorPage(eErrorType.ERROR_CODE, this.m_NetGetUserData.ResultCode, this.m_NetGetUserData.ErrorMessage);
    } else {
      if (!this.m_NetGetUserData.ChkError())
        return;
      SceneGame.SetErrorPage(eErrorType.ERROR_CODE, this.m_NetGetUserData.ResultCode, this.m_NetGetUserData.ErrorMessage);
    }
  }

  /// <summary>
  /// Returns true while waiting for input or a server access. A step change takes effect at the start of the next
  /// call, with the step counter reset so the new step sees count 0 on its first frame.
  /// </summary>
  public bool ContMain() {
    bool flag = false;
    if (this.m_MainStep != this.m_MainStepReq) {
      this.m_MainStep = this.m_MainStepReq;
      this.m_CntMainStep = -1;
    }
    Utility.AddCount(ref this.m_CntMainStep, 1);
    switch (this.m_MainStep) {
      // Any input other than the four handled below keeps waiting and returns true. OK, CANCEL and
      // EXIT all close without a server call.
      case VillageDispWeaponRepoAdd.eMainStep.WAIT_INPUT:
        switch (ComDisp2DMain.Window.GetComWindowInputButton(-1)) {
          case ComDisp2DComWindow.eInputType.OK:
          case ComDisp2DComWindow.eInputType.CANCEL:
          case ComDisp2DComWindow.eInputType.EXIT:
            this.m_MainStepReq = VillageDispWeaponRepoAdd.eMainStep.FINISH;
            break;
          case ComDisp2DComWindow.eInputType.DECIDE:
            this.m_MainStepReq = VillageDispWeaponRepoAdd.eMainStep.ACCESS_USE_ITEM;
            break;
        }
        flag = true;
        break;
      case VillageDispWeaponRepoAdd.eMainStep.ACCESS_USE_ITEM:
        this.ContAccessUseItem();
        flag = true;
        break;
      case VillageDispWeaponRepoAdd.eMainStep.ACCESS_USER_DATA:
        this.ContAccessUserData();
        flag = true;
        break;
      // FINISH returns false and requests NONE. The next call switches to NONE and also returns
      // false, so callers can stop polling at the first false.
      case VillageDispWeaponRepoAdd.eMainStep.FINISH:
        this.SetFinish();
        break;
    }
    return flag;
  }

  private enum eMainStep {
    NONE,
    WAIT_INPUT,
    ACCESS_USE_ITEM,
    ACCESS_USER_DATA,
    FINISH,
    NUM,
  }
}
