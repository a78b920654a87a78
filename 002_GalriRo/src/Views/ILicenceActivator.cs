/*
 * Checks licence validity, with or without a given licence string, and returns a letter code.
 */
using System;

namespace GalriRo.Views
{
    internal interface ILicenceActivator
    {
        bool IsLicenceValid();

        bool IsLicenceValid(string licence);

        String GetLetterCode();
    }
}
