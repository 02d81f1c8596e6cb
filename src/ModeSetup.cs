/*
 * Holds a RoleData reference. Its fighter, wizard and archer setup methods take a mode number and
 * branch only on mode 0, where they take no action.
 */
using UnityEngine;

public class ModeSetup :MonoBehaviour{
    public RoleData RoleData;
    void Start()  {
    }
    void DataSetup() {
    }

    private void FighterSetData(int _mode)  {
        switch (_mode) {
            case 0:
                break;
        }
    }
    private void WizardSetData(int _mode) {
        switch (_mode) {
            case 0:
                break;
        }
    }
    private void ArcherSetData(int _mode) {
        switch (_mode) {
            case 0:
                break;
        }
    }
}
