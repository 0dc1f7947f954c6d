//------FootStepScript------//

using UnityEngine;

// This Script Is Used To Know Exacting Time To Play Sound Of Footsteps Respective To Character Animation
// Course Effect Footstep
// This Script is Attached To Character
// This Script Is Called In Character Animation Attached With A Event Which Calls Appropraite Function

public class FootStepScript : MonoBehaviour
{

    // These Function Will Be Called At Exact Time When Walk Animation Is Played
    #region FOOT STEP SOUNDS

    public void Male_Left_FootStep_Sound()
    {
        // These are called by name from animation events, so renaming them breaks those events;
        // SoundManager._Instance must exist when they fire.
        SoundManager._Instance.PlayFootStepMaleLeft();
    }

    public void Male_Right_FootStep_Sound()
    {
        SoundManager._Instance.PlayFootStepMaleRight();
    }

    public void Female_Left_FootStep_Sound()
    {
        SoundManager._Instance.PlayFootStepFemaleLeft();
    }

    
    public void Female_Right_FootStep_Sound()
    {
        SoundManager._Instance.PlayFootStepFemaleRight();
    }


    #endregion

}
