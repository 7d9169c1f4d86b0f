/*
 * Wires a UI button to publish a PlayExternalCategoryCommnad that carries the CategoryGroup found
 * on the same GameObject. If no CategoryGroup is attached, it only logs a message and the button
 * gets no listener.
 */
using MatchThree;
using System.Collections;
using System.Collections.Generic;
using uFrame.IOC;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using uFrame.Kernel;

namespace MatchThree
{
    public class EndlessPlayGroup : uFrameComponent
    {
        public Button Button;
        CategoryGroup categoryGroup;

        protected override IEnumerator Start()
        {
            categoryGroup = GetComponent<CategoryGroup>();

            if (categoryGroup == null)
            {
                print("CategoryGroup not found ");
            }
            else
            {
                Button.onClick.AddListener(() =>
                {
                    var command = new PlayExternalCategoryCommnad();
                    command.CategoryGroup = categoryGroup;
                    Publish(command);
                });
            }

            // The base Start enumerator is returned in both branches.
            return base.Start();
        }


    }
}
