/*
 * Collects Box2D contact results into Game1's shared contact list, capped at CONTACTLIST_MAX; add,
 * persist and remove events are ignored. A result is kept only if either body is a slime or fan by
 * its user data, or is the body tagged 2025, and only while Clear_Flag is off and Black_Flag is
 * zero.
 */
using Box2DX.Dynamics;
namespace slime
{
    //接触判定
    public class myContactListener : ContactListener
    {
        public override void Add(ContactPoint point)
        {
        }
        public override void Persist(ContactPoint point)
        {
        }
        public override void Remove(ContactPoint point)
        {
        }
        public override void Result(ContactResult point)
        {
            // Once the list is full, further results are dropped, keeping the next write index in
            // range.
            if (Game1.numContactList < GlobalParam.CONTACTLIST_MAX)
            {
                // The hundreds digit of a body's user data gives its kind; for example, 2150 %
                // 1000 / 100 is 1, the slime. The value 2025 is matched whole.
                if ((int)point.Shape1.GetBody().GetUserData() % 1000 / 100 == GlobalParam.USERDATA_BOX_SLIME || (int)point.Shape2.GetBody().GetUserData() % 1000 / 100 == GlobalParam.USERDATA_BOX_SLIME
                    || (int)point.Shape1.GetBody().GetUserData() % 1000 / 100 == GlobalParam.USERDATA_BOX_FAN || (int)point.Shape2.GetBody().GetUserData() % 1000 / 100 == GlobalParam.USERDATA_BOX_FAN
                      || ((int)point.Shape1.GetBody().GetUserData() == 2025) || ((int)point.Shape2.GetBody().GetUserData() == 2025))
                {
                    if (!GlobalParam.Clear_Flag && GlobalParam.Black_Flag == 0)
                    {
                        Game1.ContactList[Game1.numContactList] = point;
                        // The counter advances after the store, pointing at the next free slot.
                        Game1.numContactList++;
                    }
                }

            }
        }
    }
}
