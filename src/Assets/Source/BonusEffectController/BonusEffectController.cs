/*
 * Assembles bonus effects from the field's action stream. A Bonus state records the source
 * position, and the next Remove state supplies the removed positions as its targets. The finished
 * effect is then queued for consumers. PostConstruct reads the field size from the config to build
 * the model. Consumers should call HasAction before GetAction, because GetAction dequeues and
 * Queue throws when it is empty.
 */
using System.Collections.Generic;
using System.Linq;
using strange.extensions.context.api;

namespace Assets.Source.BonusEffectController {
    public class BonusEffectController : IBonusEffectCommand, IBonusEffectData {

        [Inject]
        public IConfigData ConfigData { get; set; }

        private BonusEffectModel bonusEffectModel;
        /// <summary>
        /// True from a Bonus action with entries until the next Remove. A Remove without a
        /// preceding Bonus is ignored.
        /// </summary>
        private bool bonusPhaseStarted;

        [PostConstruct]
        public void PostConstruct() {
            Load();
        }

        private void Load() {

            var fieldInfo = ConfigData.GetField();

            var width = fieldInfo.Width;
            var height = fieldInfo.Height;

            bonusEffectModel = new BonusEffectModel(width, height);
        }

        public void ProcessAction(FieldAction action) {
            switch (action.State) {
                case FieldState.Bonus:
                    if (action.Actions != null && action.Actions.Count > 0) {
                        bonusPhaseStarted = true;
                        // Only the first action's position becomes the source. Targets stay null
                        // until the matching Remove.
                        bonusEffectModel.CurrentBonusEffect = new BonusEffectAction(action.Actions[0].Position, null);
                    }
                    break;
                case FieldState.Remove:
                    if (!bonusPhaseStarted) return;
                    // The flag is cleared even when the Remove carries no actions. In that case
                    // CurrentBonusEffect is left unqueued until the next Bonus replaces it.
                    bonusPhaseStarted = false;
                    if (bonusEffectModel.CurrentBonusEffect != null && action.Actions != null &&
                        action.Actions.Count > 0) {
                        // For example, a Bonus at (2,3) followed by a Remove of (2,3), (2,4) and
                        // (2,5) queues one effect with source (2,3) and those three targets.
                        bonusEffectModel.CurrentBonusEffect.Targets =
                            action.Actions.Select((act) => act.Position).ToArray();
                        bonusEffectModel.Actions.Enqueue(bonusEffectModel.CurrentBonusEffect);
                        bonusEffectModel.CurrentBonusEffect = null;
                    }
                    break;
            }
        }

        public BonusEffectAction GetAction()
        {
            return bonusEffectModel.Actions.Dequeue();
        }

        public bool HasAction() {
            return bonusEffectModel.Actions.Count > 0;
        }

        public bool BonusPhaseBegun()
        {
            return bonusPhaseStarted;
        }
    }

    /// <summary>
    /// Holds the queue of finished effects and the one still being assembled; the dimensions come
    /// from the field config.
    /// </summary>
    public class BonusEffectModel {
        private int width;
        private int height;
        public Queue<BonusEffectAction> Actions;
        public BonusEffectAction CurrentBonusEffect;

        public BonusEffectModel(int width, int height) {
            this.width = width;
            this.height = height;
            Actions = new Queue<BonusEffectAction>();
        }

        public int Width {
            get { return width; }
        }

        public int Height {
            get { return height; }
        }
    }

    public class BonusEffectAction {
        private Position position;
        private Position[] targets;

        public BonusEffectAction(Position position, Position[] targets)
        {
            this.position = position;
            this.targets = targets;
        }

        public Position Position { get { return position; } set { position = value; } }
        
        public Position[] Targets { get { return targets; } set { targets = value; } }

        /// <summary>
        /// Prints the position followed by each target, concatenated with no separators. Targets
        /// must be non-null here.
        /// </summary>
        public override string ToString() {
            var sb = new System.Text.StringBuilder();

            foreach (var target in Targets) {
                sb.Append(target);
            }

            return position.ToString() + sb.ToString();
        }
    }
}
