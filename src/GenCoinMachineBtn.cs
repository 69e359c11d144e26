using UnityEngine;

/// <summary>
/// Forwards an NGUI click on a coin machine control to GenCoinMachineController.
/// </summary>
public class GenCoinMachineBtn : MonoBehaviour {

    public GenCoinMachineController genCoinMachineController;
    public GenCoinMachineBtnType genCoinMachineBtnType;

    void OnClick()
    {
        clicked();
    }

    void clicked()
    {
        genCoinMachineController.clicked(genCoinMachineBtnType);
    }
}
