/* Stand-in for the card vendor's native signer SignDll\dedacns.dll (a device): the three calls that
   SignatureOLD declares. Plain, it gives back the file's or the stream's text marked as signed with the
   key name it was handed; a file it cannot read gives NULL and an error text. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static char *firma(const char *testo, long n, const char *chiave)
{
    const char *marca = "-----FIRMATO CON: %s-----\n";
    char *out = malloc(strlen(marca) + strlen(chiave) + n + 1);
    int k = sprintf(out, marca, chiave);
    memcpy(out + k, testo, n);
    out[k + n] = 0;
    return out;
}

int InizializzaAmbienteFirma(char *errore, int cErrore)
{
    return 0;
}

char *FirmaStream(const char *stream, const char *chiave, char *errore, int cErrore)
{
    return firma(stream, (long)strlen(stream), chiave);
}

char *FirmaFile(const char *file, const char *chiave, char *errore, int cErrore)
{
    FILE *f = fopen(file, "rb");
    if (!f)
    {
        snprintf(errore, cErrore, "File non trovato: %s", file);
        return NULL;
    }
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *testo = malloc(n + 1);
    n = (long)fread(testo, 1, n, f);
    fclose(f);
    char *out = firma(testo, n, chiave);
    free(testo);
    return out;
}
