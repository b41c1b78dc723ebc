using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Rapunzel_Demo.ActionFramework {
    public class ActionPerformer {
        private Stack<CharacterAction> actionStack;
        private Queue<CharacterAction> pendingActions;
        protected List<CharacterAction> actions;

        public ActionPerformer(Microsoft.Xna.Framework.Game game) {
            actionStack = new Stack<CharacterAction>();
            pendingActions = new Queue<CharacterAction>();
            actions = new List<CharacterAction>();
        }

        public void Initialize() { }

        /// <summary>
        /// Tries each pending action once in queue order; the first one that may run is pushed and
        /// the rest are dropped.
        /// </summary>
        public void Update(GameTime gameTime) {
            /*
             * Execute highest priority pending action that can override
             * the currently executing action.  We'll search through all
             * pending actions until we find one that can handle it.  All
             * pending actions that have been sitting too long will be removed.
             */
            int size = pendingActions.Count;
            if (size != 0) {
                for (int i = 0; i < size; i++) {
                    CharacterAction action = pendingActions.Dequeue();
                    // An action may start if nothing is running, if it cannot be avoided, or if
                    // the current action lets its commands interrupt.
                    if (actionStack.Count == 0 || action.isUnavoidable() ||
                        actionStack.Peek().canInterrupt(gameTime, action.getActionCommandFlags())) {
                        if (action.isActionValid() && !action.hasExpired(gameTime)) {
                            actionStack.Push(action);
                            action.activate(gameTime);
                            break;
                        }
                    }
                }
            }
            // Throws if the stack is empty, so a base action must always stay on it.
            actionStack.Peek().Update(gameTime);
        }

        public void addPendingAction(GameTime gameTime, CharacterAction action) {
            pendingActions.Enqueue(action);
            action.startPending(gameTime);
        }

        public bool hasPendingActions() {
            return pendingActions.Count != 0;
        }

        public void actionFinished() {
            // Throws on an empty stack; each call must pair with an action pushed earlier.
            actionStack.Pop();
        }

        public CharacterAction getCurrentAction() {
            if (actionStack.Count != 0)
                return actionStack.Peek();
            else
                return null;
        }

        public bool canCurrentActionHandleCommand(GameTime gameTime, GenericActionCommands command) {
            CharacterAction currentAction = getCurrentAction();
            if (currentAction == null) {
                return false;
            }

            if (currentAction.isDynamic()) {
                return currentAction.canHandleCommand(gameTime, command);
            } else
                return false;
        }

        public CharacterAction getActionByType(Type t) {
            // Finds an exact type match only; subclasses do not match. Returns null if none is
            // found.
            return actions.Find(item => t == item.GetType());
        }

        /*
         * This will remove all actions on the stack except
         * the base action.  This should only ever be used when you know what
         * you are doing.  This is a function that should only be used when
         * initializing a level...or perhaps something more drastic.
         */
        public void cancelActions() {
            // Keeps the bottom entry, so the base action stays.
            for (int i = actionStack.Count; i > 1; i--)
                actionStack.Pop();
        }
    }
}
