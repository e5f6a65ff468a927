/*
 * Overrides DigClicker's Start with an empty body.
 */
namespace Dig {
    public class NightStaff : DigClicker {
        public override void Start () {

        }

    }
}
