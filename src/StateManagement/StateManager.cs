using UnityEngine;

namespace StateManagement {
    /// <summary>
    /// This class handles the game state, it is a singleton
    /// It holds the GameState enum, which has 4 states: Menu, Tutorial, Game, Highscore.
    /// </summary>
    public class StateManager {
        /// <summary>
        /// Plain C# singleton created lazily on first access, with no Unity lifecycle.
        /// </summary>
        static StateManager instance;
        /// <summary>
        /// Default state is Menu, the first enum value.
        /// </summary>
        public enum GameState { Menu, Tutorial, Game, Highscore}
        public GameState currentState;

        /// <summary>
        /// Instantiate an instance of this class if it doesn't exist yet.
        /// NOTE: Does not invoke Unity's Start()
        /// </summary>
        public StateManager() {
            if (instance == null) {
                instance = this;
            }
        }

        /// <summary>
        /// Get the local gamestate
        /// </summary>
        /// <returns>current state</returns>
        public static GameState GetState() {
            if (instance == null) {
                // The constructor stores itself as the instance, so the new object is not lost.
                new StateManager();
            }

            return instance.currentState;
        }
        
        /// <summary>
        /// Set the local gamestate
        /// </summary>
        /// <param name="newState">State to become.</param>
        public static void SetState(GameState newState) {
            if (instance == null) {
                // Creating here ensures SetState works before any explicit construction.
                new StateManager();
            }
            instance.currentState = newState;
        }
        
    }
}
