/*
 * jumping raises a flag for one second, and while the flag is up Update calls Play on mixJump
 * every frame.
 */
using UnityEngine;
using System.Collections;

public class JumpAnim : MonoBehaviour {
    public Animation anim;
    bool isJump;

    public void jumping()
    {
        isJump = true;
        StartCoroutine(waitSome());
    }
    void Update()
    {
        if (isJump)
        {

            anim.animation.Play("mixJump");
        }
    }
    IEnumerator waitSome()
    {

        yield return new WaitForSeconds(1f);
        isJump = false;

    }
}
