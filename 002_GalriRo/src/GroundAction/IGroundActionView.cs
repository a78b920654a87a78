/*
 * Contract for the ground-action screen: width and depth arrive as text through change events, are
 * written back as text, and leave as floats through FinishGroundActionActivity.
 */
using System;
using GalriRo.DataStructures;

namespace GalriRo.GroundAction
{
    public interface IGroundActionView
    {
        event Action<string> WorkWidthChanged;

        event Action<string> WorkDepthChanged;

        event Action NextRequested;

        event Action CancelRequested;

        void SetWorkWidth(string workWidth);

        void SetWorkDepth(string workDepth);

        void SetArea(string area);

        void FinishGroundActionActivity(float workWidth, float workDepth);

        void CancelGroundActionActivity();
    }
}
