/*
 * Hooks the Button on the same GameObject so that each click asks the shared LevelManagerService
 * to open the category with flat id CategoryId.
 */
using UnityEngine;
using MatchThree;
using UnityEngine.UI;
using uFrame.Kernel;
using uFrame.MVVM;
using Helpers.Helpers.TweenAction;
using UnityEngine.Events;

public class uFramePlayCategory : MonoBehaviour
{
    public int CategoryId;

    private Button _thisButton;

    private void Awake()
    {
        _thisButton = GetComponent<Button>();
        _thisButton.onClick.AddListener(() => { 
                LevelManagerService.Instance.PlayCategoryButton(CategoryId);
            });
    }

}
